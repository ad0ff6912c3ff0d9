/*
 * Data holders with no logic: PodsumowanieDokumentu groups document, office and form codes with
 * two Podmiot entries, and each Podmiot carries identifiers, name parts, a RodzajPodmiotu and an
 * optional DataUrodzenia.
 */
using System;

namespace DrukProject.Entities.PodsumowanieDokumentu
{
    public class PodsumowanieDokumentu
    {
        public string NazwaDokumentu { get; set; }
        public string UrzadSkarbowyKod { get; set; }
        public string UrzadSkarbowyNazwa { get; set; }
        /// <summary>
        /// No constructor sets these, so Podmiot1 and Podmiot2 start null, like every string
        /// property of this class.
        /// </summary>
        public Podmiot Podmiot1 { get; set; }
        public Podmiot Podmiot2 { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? OsobaFizyczna { get; set; }
        public string KodFormularza { get; set; }
        public string KodSystemowy { get; set; }
        public string WersjaSchemy { get; set; }
        public string RodzajDokumentuJPK { get; set; }
        public string AliasPodatnika1 { get; set; }
        public string AliasPodatnika2 { get; set; }
    }

    public class Podmiot
    {
        public string IdentyfikatorPodatnika { get; set; }
        public string NumerNip { get; set; }
        public string NumerKrs { get; set; }
        public string NumerRegon { get; set; }
        public string NumerPesel { get; set; }
        public string Nazwa { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public RodzajPodmiotu RodzajPodmiotu { get; set; }
        public DateTime? DataUrodzenia { get; set; }

        /// <summary>
        /// Every string starts empty rather than null, so its strings can be read without null
        /// checks; DataUrodzenia stays null and RodzajPodmiotu starts as PODATNIK.
        /// </summary>
        public Podmiot()
        {
            this.IdentyfikatorPodatnika = string.Empty;
            this.NumerNip = string.Empty;
            this.NumerKrs = string.Empty;
            this.NumerRegon = string.Empty;
            this.NumerPesel = string.Empty;
            this.Nazwa = string.Empty;
            this.Nazwisko = string.Empty;
            this.Imie = string.Empty;
            this.RodzajPodmiotu = RodzajPodmiotu.PODATNIK;
        }
    }
}
