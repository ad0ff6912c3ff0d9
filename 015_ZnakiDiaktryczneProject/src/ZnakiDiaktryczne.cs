/*
 * Removes diacritics from text by decomposing it to Unicode form D, dropping the combining marks
 * and mapping ł and Ł by hand.
 */
using System;
using System.Globalization;
using System.Text;

namespace ZnakiDiaktryczneProject
{
    public static class ZnakiDiaktryczne
    {
        /// <summary>
        /// A null tekst throws NullReferenceException at the Normalize call.
        /// </summary>
        public static string Zamien(string tekst)
        {
            // NormalizationForm.FormD rozłoży znak na literę + dyakryt
            string znormalizowany = tekst.Normalize(NormalizationForm.FormD);
            // The capacity is only a starting size: 'ą' decomposes to 'a' plus a mark, so the
            // builder may grow.
            var wynik = new StringBuilder(tekst.Length);

            foreach (char znak in znormalizowany)
            {
                // jeżeli kategoria to NonSpacingMark (dias.), opuszczamy
                if (CharUnicodeInfo.GetUnicodeCategory(znak) != UnicodeCategory.NonSpacingMark)
                {
                    // tylko dla 'ł', 'Ł' potrzebujemy dodatkowej zmiany
                    switch (znak)
                    {
                        // Ł does not decompose in form D, so it gets here unchanged; for example
                        // "Łódź" becomes "Lodz".
                        case 'Ł':
                            wynik.Append('L');
                            break;
                        case 'ł':
                            wynik.Append('l');
                            break;
                        default:
                            wynik.Append(znak);
                            break;
                    }
                }
            }

            return wynik.ToString();
        }
    }
}
