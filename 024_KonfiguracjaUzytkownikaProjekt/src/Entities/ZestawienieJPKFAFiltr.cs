using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla JPK z faktur
    /// </summary>
    public class ZestawienieJPKFAFiltr : BaseFakturaFilter
    {
        public ZestawienieJPKFAFiltr()
        {
            // These are the same defaults as FakturaFiltr, apart from RodzajFaktury, which this
            // class lacks.
            DataRodzajFiltra = DataRodzajFiltra.POMIEDZY;
            Waluta = Waluty.PLN;
        }
    }
}
