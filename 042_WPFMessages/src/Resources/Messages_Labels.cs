namespace WPFMessages.Resources
{
    /// <summary>
    /// Texts of the messages the program shows through WPFMessages.
    /// </summary>
    public static class Messages_Labels
    {
        public static string StatusVATKontrahentaNieDostepny
        {
            get { return "Kontrahent nie jest czynnym podatnikiem VAT w wykazie podatników VAT; jego dane nie zostaną zaimportowane."; }
        }
    }
}
