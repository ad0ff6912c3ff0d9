/*
 * Builds the texts that are hashed for flat file lookups and applies repeated SHA-512 to them.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public static class FlatFileSha512HashGenerator
    {
        public static string CreateTextForHash(string date, string nip, string accountNumber)
        {
            StringBuilder result = new StringBuilder();
            // Plain concatenation with no separators, in the order date, tax number, account.
            result.Append(date + nip + accountNumber);
            return result.ToString();
        }

        public static string CreateTextForVirtualAccountHash(string date, string nip, string accountNumber, string mask)
        {
            StringBuilder result = new StringBuilder();
            result.Append(date + nip);
            for (int i = 0; i < accountNumber.Length; i++)
            {
                // Each position takes X where the mask has X, and the account's character
                // otherwise, so account "1234" with mask "12XX" gives "12XX". A mask shorter than
                // the account makes the indexing throw.
                result.Append(mask[i].ToString().Contains("X") ? "X" : accountNumber[i].ToString());
            }
            return result.ToString();
        }

        public static string GenerateHash(string hashValue, int numberOfTransformations)
        {
            using (SHA512 sha512Hash = SHA512.Create())
            {
                // Each round hashes the UTF-8 bytes of the previous round's lowercase hex text,
                // not the raw hash bytes. Zero rounds return the input unchanged.
                for (int i = 0; i < numberOfTransformations; i++)
                {
                    byte[] dataBytes = Encoding.UTF8.GetBytes(hashValue);
                    hashValue = DataHelper.BytesToString(sha512Hash.ComputeHash(dataBytes));
                }
            }
            return hashValue;
        }
    }
}
