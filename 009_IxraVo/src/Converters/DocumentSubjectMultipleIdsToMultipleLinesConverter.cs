using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Markup;
using BazaKontrahentowProject.Entities;
using System.Globalization;

namespace IxraVo.Converters
{
    /// <summary>
    /// Jeżeli przekazany obiekt jest tym właściwym,
    /// to złożone są ze sobą identyfikator podatnika (o ile różni się od numerów) oraz
    /// NIP, REGON, KRS i PESEL (we wskazanej kolejności),
    /// rozdzielone '\n', a wynik konwersji jest zwracany jako ciąg tekstowy. W przeciwnym wypadku
    /// zwracany jest pusty ciąg tekstowy.
    /// </summary>
    [ValueConversion(typeof(Dokument), typeof(string))]
    public class DocumentSubjectMultipleIdsToMultipleLinesConverter : IValueConverter
    {
        #region IValueConverter
        /// <summary>
        /// Jeżeli przekazany obiekt jest tym właściwym,
        /// to złożone są ze sobą identyfikator podatnika (o ile różni się od numerów) oraz
        /// NIP, REGON, KRS i PESEL (we wskazanej kolejności),
        /// rozdzielone '\n', a wynik konwersji jest zwracany jako ciąg tekstowy. W przeciwnym wypadku
        /// zwracany jest pusty ciąg tekstowy.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Dokument deklaracja = value as Dokument;

            // Each number is added with AppendLine, so every item lands on its own line.
            StringBuilder result = new StringBuilder();

            // Input that is null or not a Dokument gives an empty string, not null.
            if (null != value && null != deklaracja)
            {
                // Identyfikator różny od wszystkich numerów wypisujemy osobno.
                if (!string.IsNullOrWhiteSpace(deklaracja.IdentyfikatorPodatnika)
                    && (String.Compare(deklaracja.IdentyfikatorPodatnika, deklaracja.NumerKrsPodatnika) != 0)
                    && (String.Compare(deklaracja.IdentyfikatorPodatnika, deklaracja.NumerNipPodatnika) != 0)
                    && (String.Compare(deklaracja.IdentyfikatorPodatnika, deklaracja.NumerPeselPodatnika) != 0)
                    && (String.Compare(deklaracja.IdentyfikatorPodatnika, deklaracja.NumerRegonPodatnika) != 0))
                {
                    // The ?? "" can never be used, since blank identifiers were already skipped
                    // above.
                    result.AppendLine(deklaracja.IdentyfikatorPodatnika ?? "");
                }

                // Jeżeli mamy NIP to coś wypisujemy.
				if (!string.IsNullOrWhiteSpace(deklaracja.NumerNipPodatnika))
                {
					// NIP
					result.AppendLine("NIP: " + deklaracja.NumerNipPodatnika);
                }

                // Jeżeli mamy REGON to coś wypisujemy.
				if (!string.IsNullOrWhiteSpace(deklaracja.NumerRegonPodatnika))
                {
                    // The order is fixed: identifier, NIP, REGON, KRS, PESEL. Empty or
                    // whitespace-only numbers are skipped.
                    result.AppendLine("REGON: " + deklaracja.NumerRegonPodatnika);
                }

                // Jeżeli mamy KRS to wypisujemy.
				if (!string.IsNullOrWhiteSpace(deklaracja.NumerKrsPodatnika))
                {
                    result.AppendLine("KRS: " + deklaracja.NumerKrsPodatnika);
                }

                // Jeżeli mamy PESEL to wypisujemy.
				if (!string.IsNullOrWhiteSpace(deklaracja.NumerPeselPodatnika))
                {
					// The label text here is printed as it is written, before the PESEL number.
					result.AppendLine("PESEL: " + deklaracja.NumerPeselPodatnika);
                }
                // Trim drops the newline after the last line, e.g. "NIP: 1\nREGON: 2" with no
                // trailing break.
                return result.ToString().Trim();
            }
            return String.Empty;
        }


        /// <summary>
        /// Metoda wykonuje konwersję powrotną (niezaimplementowana).
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
