/*
 * Groups the login data and the license-holder data into one activation section; the constructor
 * creates both, so neither starts out null.
 */
namespace KonfiguracjaUzytkownikaProjekt
{
    public class KonfiguracjaAktywacji
    {
        public DaneLogowania DaneLogowania { get; set; }
        public DaneUzytkownikaLicencji DaneUzytkownikaLicencji { get; set; }

        public KonfiguracjaAktywacji()
        {
            this.DaneLogowania = new DaneLogowania();
            this.DaneUzytkownikaLicencji = new DaneUzytkownikaLicencji();
        }
    }
}
