using System.Security.Cryptography;
using System.Text;

namespace Bezpieczenstwo
{
    /// <summary>
    /// Protects stored secrets (passwords, licence data) for the current user or the machine,
    /// and hashes licence strings.
    /// </summary>
    public class Bezpieczenstwo
    {
        public byte[] Szyfruj(byte[] dane, DataProtectionScope zakres)
        {
            return ProtectedData.Protect(dane, null, zakres);
        }

        public byte[] Deszyfruj(byte[] dane, DataProtectionScope zakres)
        {
            return ProtectedData.Unprotect(dane, null, zakres);
        }

        /// <summary>
        /// SHA-256 of the UTF-8 bytes of the text.
        /// </summary>
        public static byte[] PoliczHash(string tekst)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(tekst ?? string.Empty));
            }
        }
    }
}
