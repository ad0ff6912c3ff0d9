using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Losowe bajty (sole, wektory IV), skróty haseł z solą oraz szyfrowanie AES pól użytkownika.
    /// </summary>
    public static class DataEncryptor
    {
        /// <summary>
        /// Changing this changes every derived key, and text encrypted before the change will no
        /// longer decrypt.
        /// </summary>
        private const int KeyDerivationIterations = 10000;

        public static byte[] GenerateBytes(int length)
        {
            var bytes = new byte[length];
            using (var generator = RandomNumberGenerator.Create())
                generator.GetBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// SHA-256 danych z dołączoną solą; ta sama para daje zawsze ten sam skrót.
        /// </summary>
        public static byte[] GenerateHash(byte[] data, byte[] salt)
        {
            // Data comes first, then salt: 3 data bytes and a 16-byte salt make a 19-byte input.
            // Swapping the order changes every hash.
            var salted = new byte[data.Length + salt.Length];
            Buffer.BlockCopy(data, 0, salted, 0, data.Length);
            Buffer.BlockCopy(salt, 0, salted, data.Length, salt.Length);
            using (var sha = SHA256.Create())
                return sha.ComputeHash(salted);
        }

        /// <summary>
        /// 32 bytes gives an AES-256 key. The same salt always yields the same key, so decryption
        /// needs the salt used to encrypt.
        /// </summary>
        private static byte[] DeriveKey(byte[] salt)
        {
            using (var derive = new Rfc2898DeriveBytes(typeof(DataEncryptor).FullName, salt, KeyDerivationIterations))
                return derive.GetBytes(32);
        }

        /// <summary>
        /// Szyfruje tekst (UTF-8) algorytmem AES kluczem wyprowadzonym z soli; zwraca Base64.
        /// </summary>
        public static string EncryptData(string plainText, byte[] salt, byte[] iv)
        {
            // iv must match the AES block size of 16 bytes.
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(DeriveKey(salt), iv))
            using (var output = new MemoryStream())
            {
                // The CryptoStream must be disposed before ToArray so the final padded block is
                // written.
                using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Needs the same salt and iv as EncryptData; other values throw or produce wrong text.
        /// </summary>
        public static string DecryptData(string encryptedText, byte[] salt, byte[] iv)
        {
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(DeriveKey(salt), iv))
            using (var input = new MemoryStream(Convert.FromBase64String(encryptedText)))
            using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
            using (var reader = new StreamReader(crypto, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
