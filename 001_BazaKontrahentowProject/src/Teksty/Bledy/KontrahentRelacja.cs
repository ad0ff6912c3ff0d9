/*
 * Polish texts for validating and storing relations between two subjects. The four lowercase
 * entries are validation items: subject 1 missing, subject 2 missing, no relation defined, and the
 * same subject on both sides. The rest report a failed save or delete, or give a header for the
 * error list.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class KontrahentRelacja
    {
        #region Metody

        public static string WskazKontrahent1
        {
            get
            {
                return "podmiot 1 nie może być pusty";
            }
        }

        public static string WskazKontrahent2
        {
            get
            {
                return "podmiot 2 nie może być pusty";
            }
        }

        public static string BrakRelacji
        {
            get
            {
                return "brak określonej relacji między podmiotami";
            }
        }

        /// <summary>
        /// The text reports the failing case, where both sides of the relation hold the same
        /// subject.
        /// </summary>
        public static string RozniKontrahenci
        {
            get
            {
                return "ten sam podmiot po dwóch stronach relacji";
            }
        }

        public static string ZapisywanieRelacji
        {
            get
            {
                return "Podczas zapisywania relacji pojawił się błąd.";
            }
        }

        public static string UsuwanieDanych
        {
            get
            {
                return "Błąd usuwania relacji.";
            }
        }

        public static string NaprawBledy
        {
            get
            {
                return "Proszę poprawić wskazane błędy:";
            }
        }

        #endregion Metody
    }
}
