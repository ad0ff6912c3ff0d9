/*
 * Informational texts for subjects: a notice that a subject being deleted has stale data, a
 * confirmation that subject data was filled in, and stale-edit notices built by
 * SubjectDataIsInStaleState.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class Kontrahent
    {
        #region Metody

        public static string UsuwanieDanychNiekatualneDane
        {
            get
            {
                return "Dane usuwanego kontrahenta zostały zmienione przez innego użytkownika bazy danych. Tabela z listą kontrahentów zostanie zaktualizowana.";
            }
        }

        public static string ImportSubjectDataIntoFormHasSucceed
        {
            get
            {
                return "Dane podmiotów zostały uzupełnione.";
            }
        }

        /// <summary>
        /// This property and the next pass a Polish genitive noun into SubjectDataIsInStaleState,
        /// "contacts" here and "relations" in the next one.
        /// </summary>
        public static string SubjectDataIsInStaleStateContacts
        {
            get { return SubjectDataIsInStaleState("kontaktów"); }
        }

        public static string SubjectDataIsInStaleStateRelations
        {
            get { return SubjectDataIsInStaleState("relacji"); }
        }

        /// <summary>
        /// Splices entity into the middle of a fixed sentence that asks the user to save entered
        /// data before editing that data. A null entity concatenates as empty and leaves two
        /// adjacent spaces.
        /// </summary>
        public static string SubjectDataIsInStaleState(string entity)
        {
            return "Podczas edycji kontrahenta dane zostały zmienione przez innego użytkownika bazy danych. Przed edycją danych dotyczących " + entity + " kontrahenta należy zapisać wprowadzone dane.";
        }

        #endregion Metody
    }
}
