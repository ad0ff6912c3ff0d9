namespace DrukProject.Teksty
{
    /// <summary>
    /// The patterns the text-box validator checks fields with. "NieRegex" values are regular
    /// expressions (or their parts, joined around the decimal separator); "Regex" values are the
    /// plain characters compared with the typed text, or the escaped form of the separator.
    /// Patterns without "Kompletn" check one typed character, the others the whole text.
    /// </summary>
    public class Ogolne
    {
        public static Ogolne Instance { get; } = new Ogolne();

        public string Pust_NieRegex_PrzecinkowySeparatorDziesietny => ".";
        public string Pust_Regex_PrzecinkowySeparatorDziesietny => "\\.";
        public string Pust_Regex_WzoryWyrazen_LiczbaCalkowita => "-";

        public string Pust_NieRegex_WzoryWyrazen_LiczbaCalkowita => "^[-0-9]$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaDodatnia => "^[0-9]$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietna_CzesciaPoczatkowa => "^[0-9";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietna_CzesciaKoncowa => "-]$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaDodatnia_CzesciaKoncowa => "]$";
        public string Pust_NieRegex_WzoryWyrazen_Nip => "^[0-9]$";
        public string Pust_NieRegex_WzoryWyrazen_Pesel => "^[0-9]$";
        public string Pust_NieRegex_WzoryWyrazen_Regon => "^[0-9]$";

        public string Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaKompletna => "^-?[0-9]+$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaDodatniaKompletna => "^[0-9]+$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaUjemnaKompletna => "^-[0-9]+$";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaPoczatkowa => "^-?[0-9]+(";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaDodatniaKompletna_CzesciaPoczatkowa => "^[0-9]+(";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaUjemnaKompletna_CzesciaPoczatkowa => "^-[0-9]+(";
        public string Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaKoncowa => "[0-9]+)?$";
        public string Pust_NieRegex_WzoryWyrazen_NipKompletny => "^[0-9]{10}$";
        public string Pust_NieRegex_WzoryWyrazen_PeselKompletny => "^[0-9]{11}$";
        public string Pust_NieRegex_WzoryWyrazen_RegonKompletny => "^([0-9]{9}|[0-9]{14})$";
    }
}
