using System;

namespace ElectronicFinancialStatementsManageAdditionalInformation.Texts
{
    /// <summary>
    /// Opisy sprawozdań finansowych.
    /// </summary>
    public abstract class ElectronicFinancialStatements
    {
        /// <summary>
        /// PackageFormCantHaveAdditionalInformation
        /// </summary>
        public static string PackageFormCantHaveAdditionalInformation { get { return "Nie można edytować informacji dodatkowych w trybie podstawowym."; } }

        /// <summary>
        /// ErrorWhileCopyingNewAttachmentFileToItsDestinationFolder
        /// </summary>
        public static string ErrorWhileCopyingNewAttachmentFileToItsDestinationFolder { get { return "Nie można dodać nowego załącznika w lokalizacji - źródło: " + "\"" + "{0}" + "\"" + " cel: " + "\"" + "{1}" + "\"" + $" {Environment.NewLine} Powód: " + "{2}"; } }

        /// <summary>
        /// ErrorFileNamesGeneralText
        /// </summary>
        public static string ErrorFileNamesGeneralText { get { return "Nieprawidłowa nazwa pliku." + Environment.NewLine + " Powód: " + "{0}"; } }

        /// <summary>
        /// Pytanie czy chcemy usunac załącznik.
        /// </summary>
        /// <param name="fileName">Nazwa Załącznika.</param>
        /// <returns>Question To Remove Additional Information File</returns>
        public static string QuestionToRemoveAdditionalInformationFile(string fileName) { return "Czy na pewno chcesz usunąć plik " + fileName + " ?"; }

        /// <summary>
        /// File Doesn&apos;t Exist
        /// </summary>
        public static string FileDoesntExist { get { return "Wybrany załącznik nie istnieje."; } }

        /// <summary>
        /// Question To Delete Additional Information Entry
        /// </summary>
        public static string QuestionToRemoveAdditionalInformationEntry { get { return "Czy na pewno chcesz usunąć informację dodatkową ?"; } }

        /// <summary>
        /// Add Addtional Info Button Text
        /// </summary>
        public static string AddAddtionalInfoButtonText { get { return "Dodaj Informację Dodatkową"; } }

        /// <summary>
        /// General Information About Empty Collection Of Additional Info
        /// </summary>
        public static string GeneralInformationAboutEmptyCollectionOfAdditionalInfo { get { return "Brak załączonych informacji dodatkowych. " + AddAddtionalInfoButtonText + "."; } }

        /// <summary>
        /// Manage Additional Information Window Title And Main Header
        /// </summary>
        public static string ManageAdditionalInformationWindowTitleAndMainHeader { get { return "Zarządzaj Informacjami Dodatkowymi"; } }

        /// <summary>
        /// Ostrzeżenie o wymaganiu dodania pliku PDF.
        /// </summary>
        public static string WarningMessageAboutAttachmentsDifferentThenPdf { get { return "Każdy załącznik powinien być w formacie PDF. "; } }

        /// <summary>
        /// Filtr formatu pliku załącznika.
        /// </summary>
        public static string FileFormatInfo { get { return "Format pliku PDF (" + "\"" + "*.pdf" + "\"" + ")|" + "*.pdf"; } }
    }
}
