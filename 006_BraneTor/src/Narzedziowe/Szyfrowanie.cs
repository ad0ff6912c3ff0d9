using System;
using System.Security.Cryptography;
using System.Text;

namespace Nordazo.Szyfrowanie
{
    /// <summary>
    /// Symmetric decryption of the key the activation service sends (DataHelper): Rijndael with the given
    /// block and key sizes, key and IV derived from the two strings by SHA-256, Base64 in, UTF-8 text out.
    /// </summary>
    public static class Szyfrowanie
    {
        public static RijndaelManaged CreateAlgorithm(int blockSize, int keySize, string key, string iv)
        {
            var algorithm = new RijndaelManaged { BlockSize = blockSize, KeySize = keySize, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
            using (var sha = SHA256.Create())
            {
                algorithm.Key = Fit(sha.ComputeHash(Encoding.UTF8.GetBytes(key)), keySize / 8);
                algorithm.IV = Fit(sha.ComputeHash(Encoding.UTF8.GetBytes(iv)), blockSize / 8);
            }
            return algorithm;
        }

        public static string Deszyfruj(string encryptedData, RijndaelManaged algorithm)
        {
            byte[] data = Convert.FromBase64String(encryptedData);
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
        }

        private static byte[] Fit(byte[] hash, int length)
        {
            var result = new byte[length];
            Array.Copy(hash, result, Math.Min(hash.Length, length));
            return result;
        }
    }
}
