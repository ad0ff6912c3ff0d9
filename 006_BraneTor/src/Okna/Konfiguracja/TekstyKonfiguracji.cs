namespace BraneTor.Okna.Konfiguracja
{
    /// <summary>
    /// Messages of the settings window's mail tab (their resource is not in the sources; written from their use).
    /// </summary>
    public abstract class EkranWysylajDeklaracje
    {
        public static string PortJestLiczbaException() => "Port serwera poczty wychodzącej musi być liczbą.";

        public static string TimeoutJestLiczbaException() => "Limit czasu połączenia z serwerem poczty musi być liczbą.";

        public static string AdresSerweraPustyException() => "Podaj adres serwera poczty wychodzącej (SMTP).";
    }

    /// <summary>
    /// Messages and the folder pattern of the settings window (their resource is not in the sources; written from their use).
    /// </summary>
    public abstract class OknoKonfiguracja
    {
        public static string AdresEmailPustyError() => "Podaj adres e-mail nadawcy.";

        /// <summary>
        /// A local folder: a drive letter, a colon and a backslash, then the folders.
        /// </summary>
        public static string WzorcowaSzablonSciezkiWyrazenieRegularne => @"^[a-zA-Z]:\\";

        public static string StracZalogowaneZapisaneDane => "Podana ścieżka folderu jest nieprawidłowa.";

        public static string SciezkaTymczasowePodfolderyNiedostepneError => "Nie można utworzyć wskazanego folderu ani zapisać w nim plików tymczasowych.";

        /// <summary>
        /// {0} the drive, {1} the advice.
        /// </summary>
        public static string ZaMaloMiejscaNaDysku => "Na dysku {0} jest za mało miejsca na skopiowanie plików. {1}";

        public static string ZaMaloMiejscaNaDyskuPorada => "Zwolnij miejsce na dysku lub wskaż inny folder.";

        /// <summary>
        /// {0} the number of files, {1} their size, {2} the number above which copying takes long, {3} the new folder.
        /// </summary>
        public static string ZaDuzoPlikowKomunikat => "Folder zawiera {0} plików o łącznym rozmiarze {1}. Kopiowanie więcej niż {2} plików może potrwać dłużej. Czy skopiować pliki do folderu {3}?";

        public static string PoroblemieNaPoczcie => "Kopiowanie plików";
    }

    /// <summary>
    /// The fragment of a network (UNC) folder's path that is written otherwise before the folder is checked.
    /// </summary>
    public abstract class Sciezki
    {
        public static string FragmentSciezkiUnc => "/";

        public static string ZamiennikFragmentuSciezkiUnc => @"\";
    }
}
