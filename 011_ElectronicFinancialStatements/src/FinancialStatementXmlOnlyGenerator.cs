/*
 * Builds the XML of an electronic financial statement for the package's main form, and checks XML
 * content against the matching XSD schema. Both public entry points follow the same lookup chain:
 * the package's main form, its opened form from the forms provider, the calculation unit recorded
 * in that form, and the formula for that unit. A break anywhere in that chain ends in a
 * missing-formula message. Generation then runs the formula's assembly with the extracted package
 * files unlocked and relocks them afterwards. Validation instead hands the formula's XSD path to
 * the supplied validator.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using DostawcaDrukowProject.Entities;
using Druk = DrukProject.Druk;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.Entities;
using DrukProject.Entities.Package;
using StatusOperacji;
using FileLocker = FileLockerProject.FileLocker;
using DostawcaDrukowDruki.Entities;
using WPFMessages;

namespace ElectronicFinancialStatements
{
    public class FinancialStatementXmlOnlyGenerator
    {
        #region Public Properties

        /// <summary>
        /// The package's main form and its two file paths (package file and extracted directory)
        /// feed both the form lookup and the generation step.
        /// </summary>
        protected Package Package { get; set; }
        /// <summary>
        /// Source of opened forms, queried by the main form's Id in each public method.
        /// </summary>
        protected DostawcaDrukowDruki.Entities.DostawcaDrukowDruki FormsProvider { get; set; }

        #endregion

        #region Constructors

        public FinancialStatementXmlOnlyGenerator(Package package,
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider)
        {
            Package = package;
            FormsProvider = formsProvider;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns a failed Status with a message on any failure. xmlContentInfo stays null when no
        /// formula is found; otherwise it is whatever GetXmlContent returned. Success means
        /// GetXmlContent produced non-blank XML text.
        /// </summary>
        public Status GenerateFinancialStatementXml(IEnumerable<AdditionalFileToAttach> additionalFilesToAttach,
            out FinancialStatementXmlContentInfo xmlContentInfo)
        {
            var status = new Status(false);
            xmlContentInfo = null;

            // formularz jednostkowy - informacja o tym, czy sprawozdanie jednostkowe będzie składane w wersji
            // uproszczonej, czy rozszerzonej znajduje się w drukopisie formularza głównego
            PackageForm mainForm = Package.GetMainForm();
            OtwartyDruk form = null;

            if (mainForm != null)
            {
                form = FormsProvider.DrukPobierz(mainForm.Id);
            }

            // NONE is used when there is no main form or no opened form. Formula then stays null
            // below, and the missing-formula message is built with NONE as its unit.
            TypeOfCalculationsUnit calculationsUnit = form != null
                ? form.GetFinancialStatementCalculationUnit()
                : TypeOfCalculationsUnit.NONE;

            Formula formula = null;
            if (calculationsUnit != TypeOfCalculationsUnit.NONE)
            {
                formula = form?.Druk
                    ?.ElectronicFinancialStatements
                    ?.GetFormula(calculationsUnit);
            }

            // Three cases end here alike: no form, a NONE unit, and a form whose definition has no
            // formula for that unit.
            if (formula == null)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.MissingFormulaForCalculationsUnit(calculationsUnit);
                return status;
            }

            // The formula resolves its assembly path relative to the form's files directory. form
            // cannot be null here, because a formula is only found through it.
            Status statusGenerateXmlContent = GetXmlContent(form, calculationsUnit,
                formula.GetPathToAssembly(form.FormFilesDirectory), additionalFilesToAttach, out xmlContentInfo);

            // The inner message and details are copied into this method's own status, so the
            // caller sees the same failure text.
            if (!statusGenerateXmlContent.Success)
            {
                status.Success = false;
                status.Message = statusGenerateXmlContent.Message;
                status.Details = statusGenerateXmlContent.Details;
                return status;
            }

            status.Success = true;
            status.Message = Texts.ElectronicFinancialStatements.GeneratingXmlContentSucceed;

            return status;
        }

        public bool CheckIfFinancialStatementXmlContentIsValid(string xmlContent,
            string defaultNamespace,
            IXmlXsdValidator xmlXsdValidator,
            Window parentWindow)
        {
            // Stays false when no formula is found. In that case an error box is shown over
            // parentWindow instead of a status being returned.
            bool result = false;

            PackageForm mainForm = Package.GetMainForm();
            OtwartyDruk form = null;

            if (mainForm != null)
            {
                form = FormsProvider.DrukPobierz(mainForm.Id);
            }

            TypeOfCalculationsUnit calculationsUnit = form != null
                ? form.GetFinancialStatementCalculationUnit()
                : TypeOfCalculationsUnit.NONE;

            Formula formula = null;
            if (calculationsUnit != TypeOfCalculationsUnit.NONE)
            {
                formula = form?.Druk
                    ?.ElectronicFinancialStatements
                    ?.GetFormula(calculationsUnit);
            }

            if (formula == null)
            {
                WPFMessages.Error.Show(
                    Texts.ElectronicFinancialStatements.MissingFormulaForCalculationsUnit(calculationsUnit),
                    parentWindow);
                return result;
            }

            // The XSD path comes from the formula, so the schema used follows the form's
            // calculation unit.
            string pathToXsdFile = formula.GetPathToXdsFile(form.FormFilesDirectory);

            result = CheckIfXmlContentIsValid(xmlContent, pathToXsdFile, defaultNamespace, xmlXsdValidator,
                parentWindow);

            return result;
        }

        public bool CheckIfXmlContentIsValid(string xmlContent,
            string pathToXsdFile,
            string defaultNamespace,
            IXmlXsdValidator xmlXsdValidator,
            Window parentWindow)
        {
            // The outcome is whatever the injected validator returns; parentWindow is passed on to
            // it unchanged.
            return xmlXsdValidator.Validate(xmlContent, pathToXsdFile, defaultNamespace, parentWindow);
        }

        #endregion

        #region Private Methods

        private Status GetXmlContent(OtwartyDruk form,
            TypeOfCalculationsUnit calculationsUnit,
            string pathToAssembly,
            IEnumerable<AdditionalFileToAttach> additionalFilesToAttach,
            out FinancialStatementXmlContentInfo xmlContentInfo)
        {
            // Files in the extracted package directory are unlocked so the generation call can
            // open them. Once that call returns, they are relocked with FileMode.Open and
            // FileAccess.Read, whatever status it reported.
            FileLocker.Instancja.UnlockLockedFiles(Package.PathToExtractedPackage);

            Status status;
            // Hands over the DrukiFormsProviderCreator type, both package paths and the extra
            // files to attach; the outcome comes back through status.
            xmlContentInfo = form.GetXmlForFinancialStatement(
                typeof(DrukiFormsProviderCreator),
                calculationsUnit,
                pathToAssembly,
                Package.PathToPackageFile,
                Package.PathToExtractedPackage,
                additionalFilesToAttach,
                out status);

            FileLocker.Instancja.LockFilesInDirectory(Package.PathToExtractedPackage, FileMode.Open, FileAccess.Read);

            if (xmlContentInfo != null && status.Success)
            {
                // The statement object is turned into its string form and then dropped, so only
                // the XML text travels on in xmlContentInfo.
                xmlContentInfo.StatementObjectAsXml = xmlContentInfo.StatementObject.ToString();

                xmlContentInfo.StatementObject = null;
            }

            if (status.Success)
            {
                // A reported success with no info or with blank XML becomes a failure, carrying a
                // general error message and an empty-content detail.
                if (xmlContentInfo == null || string.IsNullOrWhiteSpace(xmlContentInfo.StatementObjectAsXml))
                {
                    status.Success = false;
                    status.Message = Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingXmlFile;
                    status.Details = Texts.ElectronicFinancialStatements.EmptyXmlContent;
                }
            }

            return status;
        }

        #endregion
    }
}
