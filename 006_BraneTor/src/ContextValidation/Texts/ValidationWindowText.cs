namespace BraneTor.ContextValidation.Texts
{
    /// <summary>
    /// The validation window's title for the contractors' VAT status check (its resource is not in the sources; the text
    /// follows its use).
    /// </summary>
    public static class ValidationWindowText
    {
        public static string Window_Header { get { return "Weryfikacja statusu VAT kontrahentów"; } }
    }
}
