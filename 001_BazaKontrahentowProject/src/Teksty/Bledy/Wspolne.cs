/*
 * Holds messages shared across entities. These are field-level validation templates with a {0}
 * slot for the field name, a separator, and a notice that subject data was not updated to the
 * stored version. ValidationErrorMessage joins an intro line and a list of errors into one
 * bulleted text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Wspolne
    {
        #region Metody

        /// <summary>
        /// {0} is a composite format placeholder, so this text and the other {0} templates here
        /// need string.Format with the field name before display, or the braces appear literally.
        /// </summary>
        public static string PrzekroczonaMaksymalnaDlugosc
        {
            get
            {
                return "wartość w polu \"{0}\" jest za długa";
            }
        }

        /// <summary>
        /// The vertical line between the addresses of the e-mail recipients field.
        /// </summary>
        public static string LiniaPionowaWSrodku
        {
            get { return " | "; }
        }

        public static string AktualizacjaWersji
        {
            get { return "Nie zaktualizowano danych kontrahenta do wersji zapisanej w bazie."; }
        }

        public static string NieprawidłowyFormat
        {
            get
            {
                return "wartość w polu \"{0}\" ma nieprawidłowy format";
            }
        }

        public static string NieprawidłowaWartosc
        {
            get
            {
                return "wartość w polu \"{0}\" jest nieprawidłowa";
            }
        }

        /// <summary>
        /// Puts wstep on its own line when it is non-empty, then each error after " - " on separate
        /// lines. With wstep "Fix:" and errors ["a", "b"], the result is "Fix:", newline, " - a",
        /// newline, " - b". An empty wstep and no errors give an empty string, and a null list
        /// makes Any throw ArgumentNullException.
        /// </summary>
        public static string ValidationErrorMessage(string wstep, List<string> bledy)
        {
            string komunikat=string.Empty;
            if (!string.IsNullOrEmpty(wstep))
            {
                komunikat = komunikat + wstep + Environment.NewLine;
            }

            if (bledy.Any())
            {
                // The first " - " is added here because string.Join only inserts the separator
                // between items, never before the first one.
                komunikat = komunikat + " - " + string.Join(Environment.NewLine + " - ", bledy.ToArray());
            }

            return komunikat;
        }

        #endregion Metody
    }
}
