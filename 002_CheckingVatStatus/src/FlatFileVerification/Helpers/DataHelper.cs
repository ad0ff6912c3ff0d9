/*
 * Shared helpers for the flat file code: hex encoding of hash bytes, and JSON parsing that returns
 * a default value on failure instead of throwing.
 */
using Newtonsoft.Json;
using System.Text;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public static class DataHelper
    {
        public static string BytesToString(byte[] bytes)
        {
            StringBuilder result = new StringBuilder();
            foreach (byte bt in bytes)
            {
                // Writes two lowercase hex digits per byte, so byte 10 becomes "0a" and a 64-byte
                // SHA-512 hash becomes 128 characters.
                result.Append(bt.ToString("x2"));
            }

            return result.ToString();
        }
        public static T ParseJson<T>(string json)
        {
            T result = default(T);

            try
            {
                result = JsonConvert.DeserializeObject<T>(json);
            }
            catch
            {
                // Any parse error yields default(T), which is null for classes, so callers test
                // the result instead of catching.
                return result;
            }

            return result;
        }
    }
}
