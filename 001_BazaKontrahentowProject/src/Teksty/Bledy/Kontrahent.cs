/*
 * Collects Polish error messages about subjects for selection, loading, saving, deleting, import,
 * export and validation. Most members are properties returning constant literals.
 * WybierzTylkoJednego picks its text from a count. Two properties build combined messages from
 * other properties in this class, so their wording follows those parts.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Kontrahent
    {
        #region Metody

        /// <summary>
        /// Returns the prompt to pick a subject only when the count is exactly 0, and the prompt to
        /// pick just one subject for every other value, including 1 and negatives. For example, 3
        /// gives the just-one text. It never returns an empty string.
        /// </summary>
        public static string WybierzTylkoJednego(int ileJestWybrane)
        {
            if (ileJestWybrane == 0)
            {
                return "Proszę wskazać podmiot.";
            }

            return "Proszę wskazać tylko jeden podmiot.";
        }

        public static string ImportowanieDanychDoDruku
        {
            get
            {
                return "W trakcie uzupełniania danych podmiotów pojawił się błąd.";
            }
        }

        public static string WczytywanieGmin
        {
            get
            {
                return "Błąd pobierania gmin z bazy.";
            }
        }

        public static string BrakPolaczeniaDoBazy
        {
            get
            {
                return "Brak połączenia z bazą podmiotów.";
            }
        }

        public static string PobieranieDanych
        {
            get
            {
                return "Błąd pobierania danych podmiotu.";
            }
        }

        public static string ZapisDanych
        {
            get
            {
                return "Błąd zapisu danych podmiotu.";
            }
        }

        public static string KontrahentNieIstnieje
        {
            get
            {
                return "Podmiot nie istnieje lub podczas pobierania informacji wystąpił błąd.";
            }
        }

        public static string KontrahentWRelacjiNieIstnieje
        {
            get
            {
                return "Jeden z podmiotów wskazanych w podmiotach powiązanych nie istnieje.";
            }
        }

        /// <summary>
        /// Joins ZapisDanych and KontrahentNieIstnieje with one space, giving the save-error text
        /// followed by the missing-subject text; editing either part also changes this message.
        /// </summary>
        public static string ZapisDanychKontrahentNieIstnieje
        {
            get
            {
                return ZapisDanych + " " + KontrahentNieIstnieje;
            }
        }

        /// <summary>
        /// Uses the same pattern with KontrahentWRelacjiNieIstnieje, for the case where one of the
        /// subjects named among the related subjects does not exist.
        /// </summary>
        public static string ZapisDanycKontrahentWRelacjiNieIstnieje
        {
            get
            {
                return ZapisDanych + " " + KontrahentWRelacjiNieIstnieje;
            }
        }

        public static string UsuwanieDanych
        {
            get
            {
                return "Błąd usuwania podmiotu.";
            }
        }

        /// <summary>
        /// Lowercase with no final period, like the other validation texts, and names first name,
        /// surname and name as the fields of which at least one must be filled.
        /// </summary>
        public static string WypelnijPrzynajmniejJednoPole
        {
            get
            {
                return "konieczne jest wypełnienie przynajmniej jednego pola (imię, nazwisko, nazwa) charakteryzującego podmiot";
            }
        }

        public static string NaprawBledy
        {
            get
            {
                return "Proszę poprawić wskazane błędy:";
            }
        }

        public static string ExportBlad
        {
            get
            {
                return "Podczas eksportu bazy podmiotów pojawił się błąd.";
            }
        }

        public static string ImportBlad
        {
            get
            {
                return "Podczas importu bazy podmiotów pojawił się błąd.";
            }
        }

        /// <summary>
        /// This text and the two after it cover separate import failures: a missing temporary
        /// extraction location, a missing subject database file in that location, and a failed
        /// overwrite of the subject database file.
        /// </summary>
        public static string ImportBladBrakTymczasowegoKatalogu
        {
            get
            {
                return "Nie istnieje tymczasowa lokalizacja wykorzystywana do wypakowania bazy podmiotów.";
            }
        }

        public static string ImportBladBrakBazyKontrahentowTymczasowaLokalizacja
        {
            get
            {
                return "Brak pliku z bazą podmiotów w tymczasowej lokalizacji.";
            }
        }

        public static string ImportBladNadpisywaniaBazyKontrahentow
        {
            get
            {
                return "Nie udało się nadpisać pliku z bazą podmiotów.";
            }
        }
        /// <summary>
        /// Validation text for a PESEL number that another subject already stored in the system
        /// holds.
        /// </summary>
        public static string WalidacjaNieunikalnyPesel
        {
            get
            {
                return "W systemie istnieje już podmiot o podanym numerze PESEL";
            }
        }
        #endregion Metody
    }
}
