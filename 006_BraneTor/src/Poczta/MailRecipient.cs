namespace BraneTor.Poczta
{
    /// <summary>
    /// One recipient of MailService: its address.
    /// </summary>
    internal class MailRecipient
    {
        private string address;

        internal void SetAddress(string value)
        {
            address = value;
        }

        internal string GetAddress()
        {
            return address;
        }
    }
}
