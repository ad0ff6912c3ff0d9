using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace BraneTor.Tests.SharedAssemblies
{
    public class BezpieczenstwoTests
    {
        [Fact]
        public void SecretEncryptedAndDecryptedBack()
        {
            var bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
            var jawne = Encoding.UTF8.GetBytes("hasło do bazy");

            // Encrypted under the current user's scope, so decryption must use the same scope
            // under the same account.
            var zaszyfrowane = bezpieczenstwo.Szyfruj(jawne, DataProtectionScope.CurrentUser);

            Assert.NotEqual(jawne, zaszyfrowane);
            Assert.Equal("hasło do bazy", Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj(zaszyfrowane, DataProtectionScope.CurrentUser)));
        }

        [Fact]
        public void TamperedSecretIsRefused()
        {
            var bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
            var zaszyfrowane = bezpieczenstwo.Szyfruj(Encoding.UTF8.GetBytes("hasło"), DataProtectionScope.CurrentUser);
            // Flipping every bit of the last byte damages the ciphertext. Decryption must then
            // throw rather than return altered text.
            zaszyfrowane[zaszyfrowane.Length - 1] ^= 0xFF;

            Assert.ThrowsAny<CryptographicException>(() => bezpieczenstwo.Deszyfruj(zaszyfrowane, DataProtectionScope.CurrentUser));
        }
    }
}
