namespace WzoryDrukowMechanizmy.Teksty
{
    public static partial class Bledy
    {
        public static string BladPorownaniaDokumentow => "Nie udało się porównać dokumentów.";

        public static string BladBrakPosrednioUzytychDokumentow => "Brak dokumentów do porównania.";

        public static string BladKryptograficznejReprezentacjiDokumentu => "Nie udało się utworzyć kanonicznej postaci dokumentu.";

        public static string OpenFileDialogError => "Nie udało się otworzyć okna wyboru pliku.";
    }

    public static partial class Inne
    {
        public static string LicencjaKonczyPrzedZaloguj => "Licencja kończy się";

        /// <summary>Shown after LicencjaKonczyPrzedZaloguj when one day is left.</summary>
        public static string Separator2 => "dzisiaj";

        /// <summary>Shown before the number of days left.</summary>
        public static string LicencjaKonczyPrzedZalogujCzasWarunek => "za";

        /// <summary>Follows the number of days directly.</summary>
        public static string Dni => " dni";

        public static string Dzien => " dzień";
    }
}
