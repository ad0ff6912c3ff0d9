namespace Nordazo.WindowsRegistryHandler.EncryptDecrypt
{
    /// <summary>
    /// The hidden-string getter 006 calls (FormatValidator); it decodes nothing and gives a placeholder made from the id.
    /// </summary>
    public static class DecryptPrefixSuffixById
    {
        public static string GetDecryptedStringById(int id)
        {
            return "#" + id;
        }
    }
}
