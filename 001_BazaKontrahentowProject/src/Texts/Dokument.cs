/*
 * Polish texts for documents, grouped into error messages and confirmation questions.
 * ErrorNoDocymentForId is the only member that takes input; it formats the missing identifier into
 * its text.
 */
using System;

namespace BazaKontrahentowProject.Texts
{
    public static class Dokument
    {
        #region Komunikaty o błędach

        /// <summary>
        /// Formats id inside quotes through String.Format, so id 42 yields text ending with "42" in
        /// quotes. Zero and negative ids are formatted the same way, with no check.
        /// </summary>
        public static string ErrorNoDocymentForId(int id)
        {
            return String.Format("Brak dokumentu o identyfikatorze: \"{0}\"", id);
        }

        public static string ErrorEmptyDocument
        {
            get { return "Obiekt dokumentu jest pusty."; }
        }

        public static string ErrorAddingDocument
        {
            get { return "W trakcie dodawania dokumentu pojawił się błąd."; }
        }

        public static string ErrorDeletingDocument
        {
            get { return "W trakcie usuwania dokumentu pojawił się błąd."; }
        }

        /// <summary>
        /// The text reports a failure while editing a document.
        /// </summary>
        public static string ErrorEditingEvent
        {
            get { return "W trakcie edycji dokumentu pojawił się błąd."; }
        }

        public static string ErrorFillingDocumentsForDay
        {
            get { return "W trakcie uzupełniania listy dokumentów pojawił się błąd."; }
        }

        #endregion Komunikaty o błędach

        #region Pytania

        public static string QuestionRemoveDocument
        {
            get { return "Czy na pewno chcesz usunąć wybrany dokument?"; }
        }

        /// <summary>
        /// Asks for confirmation before restoring the selected document from the archive.
        /// </summary>
        public static string QuestionRestoreFromArchiveDocument
        {
            get { return "Czy na pewno chcesz przywrócić wybrany dokument z archiwum?"; }
        }

        #endregion Pytania
    }
}
