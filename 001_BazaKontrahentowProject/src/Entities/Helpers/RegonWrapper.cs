/*
 * REGON numbers are validated here. After trimming, the number must be 7, 9 or 14 digits long, and
 * its last digit must equal the weighted sum of the preceding digits modulo 11, with 10 counted as
 * 0. An empty or null number is accepted unless the caller asks otherwise.
 */
using System;
using System.Text.RegularExpressions;
using ExceptionExtensionProject;
using StatusOperacji;
namespace BazaKontrahentowProject.Entities.Helpers
{
    public static class RegonWrapper
    {
        public static bool RegonIsValid(string numer)
        {
            return RegonIsValid(numer, true);
        }

        /// <summary>
        /// weryfikuje poprawność numeru REGON
        /// </summary>
        /// <param name="numer">numer REGON</param>
        /// <param name="pustyJestPrawidlowy">true pusty string i null jest prawilowy zwracane true, false pusty string i null jest nieprawilowy zwracane false</param>
        /// <returns>true poprawny numer REGON, false niepoprawny numer REGON</returns>
        public static bool RegonIsValid(string numer, bool pustyJestPrawidlowy)
        {
            bool numerIsValid = false;

            // Whitespace around the number is trimmed first, so a number with spaces only counts
            // as empty.
            numer = numer == null ? null : numer.Trim();

            if (string.IsNullOrEmpty(numer) == true && pustyJestPrawidlowy == true)
            {
                numerIsValid = true;
            }
            else if (string.IsNullOrEmpty(numer) == true)
            {
                numerIsValid = false;
            }
            else if (!Regex.IsMatch(numer, @"^\d{7}$") && !Regex.IsMatch(numer, @"^\d{9}$") && !Regex.IsMatch(numer, @"^\d{14}$"))
            {
                numerIsValid = false;
            }
            else
            {
                int suma = 0;

                // Each weight table is one shorter than its length (6, 8 and 13 weights), so the
                // last digit is left out of the sum and serves as the check digit.
                int[] wagi = new int[] { };
                int length = numer.Length;
                switch (length)
                {
                    case 7:
                        wagi = new int[] { 2, 3, 4, 5, 6, 7 };
                        break;
                    case 9:
                        wagi = new int[] { 8, 9, 2, 3, 4, 5, 6, 7 };
                        break;
                    case 14:
                        wagi = new int[] { 2, 4, 8, 5, 0, 9, 7, 3, 6, 1, 2, 4, 8 };
                        break;
                    default:
                        break;
                }

                // Example for 1234567: 2·1+3·2+4·3+5·4+6·5+7·6 = 112, and 112 mod 11 is 2, which
                // differs from the last digit 7, so the number is invalid.
                for (int i = 0; i < wagi.Length; i++)
                {
                    suma += wagi[i] * int.Parse(numer[i].ToString());
                }

                int modulo11 = suma % 11;

                // A remainder of 10 cannot match a single digit, so it is compared as 0.
                if (modulo11 == 10)
                {
                    modulo11 = 0;
                }

                int ostatniaCyfra = int.Parse(numer[numer.Length - 1].ToString());

                numerIsValid = modulo11 == ostatniaCyfra;
            }
            return numerIsValid;
        }
    }
}
