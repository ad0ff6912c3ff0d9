/*
 * Encrypts data for upload with a fresh AES (Rijndael) key and IV created per instance, and wraps
 * key bytes with an RSA public key read from a certificate file. The certificate file is chosen by
 * the current server type. Helper methods hash a whole file with SHA-256 and a byte array with
 * MD5. Callers create one instance, encrypt with EncryptAes, then pass that instance's key bytes
 * to Encrypt, so the matching key travels with the data.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Reflection;
using WzoryDrukowUstawienia;
using IxraVo.JPK.Enums;
using IxraVo.Klasy;

namespace IxraVo.JPK.Classes
{
    public class Encryption
    {
        /// <summary>
        /// The key and IV are generated once in the constructor, and every EncryptAes call on the
        /// same instance reuses them.
        /// </summary>
        public RijndaelManaged Aes { get; private set; }
        public Encryption() { Aes = new RijndaelManaged(); Aes.GenerateKey(); Aes.GenerateIV(); }
        public byte[] GenerateSHA256Key(string filePath)
        {
            SHA256 sha256 = SHA256.Create();
            // The digest is computed over the whole file from position zero and is always 32
            // bytes.
            FileStream fileStream = File.Open(filePath, FileMode.Open);
            fileStream.Position = 0;
            byte[] sha256Bytes = sha256.ComputeHash(fileStream);
            fileStream.Close();
            return sha256Bytes;
        }
        public byte[] EncryptAes(byte[] file)
        {
            try
            {
                using (RijndaelManaged aes = new RijndaelManaged())
                {
                    aes.Key = Aes.Key;
                    aes.IV = Aes.IV;

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (ICryptoTransform cryptoTransform = aes.CreateEncryptor())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(file, 0, file.Length);
                                // FlushFinalBlock writes the final padded block. With the default
                                // PKCS7 padding, the output grows to the next 16-byte multiple, so
                                // 20 bytes become 32 and 32 become 48.
                                cryptoStream.FlushFinalBlock();
                                return memoryStream.ToArray();
                            }
                        }
                    }
                }
            }
            catch (CryptographicException e)
            {
                throw new CryptographicException(e.Message, e);
            }
        }

        public string Encrypt(byte[] privateKey)
        {
            X509Certificate2 publicKey = new X509Certificate2(GetPublicKeyFromMF());
            byte[] dataToEncrypt = privateKey;
            using (RSACryptoServiceProvider rSACryptoService = (RSACryptoServiceProvider)publicKey.PublicKey.Key)
            {
                try
                {
                    // Passing false selects PKCS#1 v1.5 padding instead of OAEP, and the
                    // ciphertext is returned as Base64.
                    return Convert.ToBase64String(rSACryptoService.Encrypt(dataToEncrypt, false));
                }
                finally
                {
                    rSACryptoService.PersistKeyInCsp = false;
                }
            }
        }
        public string GetHashFromBytes(byte[] input)
        {
            using (MD5 md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(input));
        }
        public string GetPublicKeyFromMF()
        {
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string keyLocation;
            // This returns a file path, not key material; any server type other than TEST or
            // PRODUCTION yields an empty path.
            switch (AdresProxyJPK.GetServerType())
            {
                case ServerType.TEST:
                    keyLocation = Path.Combine(folder, Ustawienia.CertificatesFolder, Ustawienia.PublicTestKeyFromMF);
                    break;
                case ServerType.PRODUCTION:
                    keyLocation = Path.Combine(folder, Ustawienia.CertificatesFolder, Ustawienia.PublicProdKeyFromMF);
                    break;
                default:
                    keyLocation = string.Empty;
                    break;
            }
            return keyLocation;
        }
    }
}
