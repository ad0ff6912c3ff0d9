/*
 * Supplies fixed Polish interface strings for importing subject data into a form, one of them
 * built from a form name.
 */
namespace BraneTor.Subjects.ImportDataIntoForm.Texts {
    public class ImportDataIntoFormTexts {
        public static string WindowTitle => "Importowanie danych kontrahenta";
        /// <summary>
        /// A null formName interpolates as empty text.
        /// </summary>
        public static string ImportingSubjectDataIntoForm(string formName) => $"Importowanie danych kontrahenta do {formName}";
        public static string ImportErrorSummaryMessage => "Nie udało się zaimportować wszystkich elementów.";
    }
}
