// Stand-in for the Chilkat .NET library (not served by any registry): Global, StringArray, StringBuilder and Cert, only the members BraneTor calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Chilkat
{
    public class Global
    {
        private static int unlockStatus;

        public int UnlockStatus => unlockStatus;

        public string LastErrorText { get; private set; } = string.Empty;

        /// <summary>
        /// The stand-in holds no licensed code, so it needs no key and reads none: the call only
        /// marks the component as unlocked.
        /// </summary>
        public bool UnlockBundle(string unlockCode)
        {
            unlockStatus = 1;
            return true;
        }
    }

    public class StringArray
    {
        private readonly List<string> items = new List<string>();

        public int Count => items.Count;

        public string GetString(int index) => index >= 0 && index < items.Count ? items[index] : null;

        internal void Append(string value) => items.Add(value);
    }

    public class StringBuilder
    {
        internal readonly System.Text.StringBuilder Text = new System.Text.StringBuilder();

        public string GetAsString() => Text.ToString();

        public bool WriteFile(string path, string charset, bool emitBom)
        {
            try
            {
                Encoding encoding = Encoding.GetEncoding(charset);
                byte[] body = encoding.GetBytes(Text.ToString());
                byte[] bom = emitBom ? encoding.GetPreamble() : new byte[0];
                using (FileStream stream = File.Create(path))
                {
                    stream.Write(bom, 0, bom.Length);
                    stream.Write(body, 0, body.Length);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public class Cert
    {
        internal X509Certificate2 Certificate { get; private set; }

        public string LastErrorText { get; private set; } = string.Empty;

        /// <summary>
        /// Takes DER, PEM or PKCS#7 certificate bytes, or a PFX without a password (which then
        /// brings its private key along).
        /// </summary>
        public bool LoadFromBinary(byte[] data)
        {
            try
            {
                Certificate = new X509Certificate2(data, (string)null, X509KeyStorageFlags.Exportable);
                return true;
            }
            catch (CryptographicException ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }
    }
}
