namespace ilbpHKtUG3NlJtYlyV
{
    /// <summary>
    /// One recipient of MailService: its address, set and read under the names MailService calls.
    /// </summary>
    internal class qZ6EjXbuSQFihodR7a
    {
        private string address;

        internal void zacBlbpHK(string value)
        {
            address = value;
        }

        internal string GQFCihodR()
        {
            return address;
        }
    }
}
