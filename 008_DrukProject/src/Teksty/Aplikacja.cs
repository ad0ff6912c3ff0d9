namespace DrukProject.Teksty
{
    /// <summary>
    /// The program's texts about its own operations (the report of a remark, a recent file gone); each text
    /// after its name.
    /// </summary>
    public static class Aplikacja
    {
        public static string BladPodczasTworzeniaRaportu => "Wystąpił błąd podczas tworzenia zgłoszenia.";

        /// <summary>
        /// {0} is the file's name.
        /// </summary>
        public static string NieOdnalezionoPlikuTekst => "Nie odnaleziono pliku {0}.";
    }
}
