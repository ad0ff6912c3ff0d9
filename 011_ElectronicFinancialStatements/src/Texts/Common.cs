namespace ElectronicFinancialStatements.Texts
{
    /// <summary>
    /// Texts shared by the statement's dialogs.
    /// </summary>
    public static class Common
    {
        public static string XmlFiles => "Pliki XML";
    }

    /// <summary>
    /// Error texts of the tax office's e-service check.
    /// </summary>
    public static class Errors
    {
        public static string GettingDataFromUSError => "Błąd pobierania danych z urzędu skarbowego.";
    }

    /// <summary>
    /// Information texts of the tax office's e-service check.
    /// </summary>
    public static class Information
    {
        public static string USCheckStatusWithoutData => "Urząd skarbowy nie zwrócił danych.";
    }
}
