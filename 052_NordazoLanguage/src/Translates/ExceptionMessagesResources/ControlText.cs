// NordazoLanguage (the maker's translations; not in the sources): the texts of the form-validation list that 006 reads,
// written after their names (their resource is not in the sources).
namespace NordazoLanguage.Translates.ExceptionMessagesResources
{
    /// <summary>
    /// These are fixed Polish texts, the same whatever the UI culture. The two "go to the field"
    /// texts and the three DisabledIgnoringErrors texts read alike on purpose, one for each place
    /// they are used.
    /// </summary>
    public static class ControlText
    {
        public static string NoValidationError => "Nie znaleziono błędów.";
        public static string NoValidationIgnoredFields => "Brak pól ignorowanych.";
        public static string ContinuePrinting => "Drukuj";
        public static string ContinueSending => "Wyślij";
        public static string ContinueImportIncomeDocument => "Importuj";
        public static string ToolTip_GoToTheField => "Przejdź do pola";
        public static string ToolTip_IgnoreField => "Ignoruj pole";
        public static string ContextMenu_GoToTheField => "Przejdź do pola";
        public static string TabPage_Heaer_Errors => "Błędy";
        public static string TabPage_Header_Ignored => "Pola ignorowane";
        public static string DataGrid_Header_NameOfTheField => "Nazwa pola";
        public static string DataGrid_Header_Error => "Błąd";
        public static string DataGrid_Header_PageNumber => "Strona";
        public static string DisabledIgnoringErrorsEDeklaracje => "Błędów nie można ignorować: e-deklaracja z błędami nie zostanie przyjęta.";
        public static string DisabledIgnoringErrorsImportDocument => "Błędów nie można ignorować: dokument z błędami nie zostanie zaimportowany.";
        public static string DisabledIgnoringErrors => "Błędów nie można ignorować.";
    }
}
