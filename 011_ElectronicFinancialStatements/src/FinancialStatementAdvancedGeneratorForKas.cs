/*
 * Specializes the advanced financial statement generator with a cap on signatures, a per-form flag
 * that decides whether a PDF is attached to the XML, and PDF export. Both signature checks compare
 * against ElectronicFinancialStatementSettings.MaxNumberOfSignatures. The attachment decision
 * reads the main package form through FormsProvider. PDF generation hands Package and
 * FormsProvider to PackagePdfExporter. The signature transform check always succeeds.
 */
using System.Collections.Generic;
using StatusOperacji;
using DrukProject.Entities.Package;
using DostawcaDrukowDruki.Entities;
using DostawcaDrukowProject.Entities;
using ElectronicFinancialStatements.ExportPdf;
using Nordazo.XmlTools.Signatures;
using WzoryDrukowUstawienia;

namespace ElectronicFinancialStatements
{
    /// <summary>
    /// Generator działający dla Krajowego Administratora Skarbowego
    /// </summary>
    public class FinancialStatementAdvancedGeneratorForKas : FinancialStatementAdvancedGenerator
    {
        public FinancialStatementAdvancedGeneratorForKas(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, IFormsPdfExporter packagePdfExporter, XmlSignaturesManager xmlSignaturesManager) 
            : base(package, formsProvider, packagePdfExporter, xmlSignaturesManager)
        {
        }

        /// <summary>
        /// Parses the file to count its existing signatures. Reaching the cap counts as full: with
        /// a cap of 2, a file holding 2 signatures returns true.
        /// </summary>
        public override bool FileHasMaxNumberOfSignatures(string financialStatementXmlFilePath)
        {
            int numberOfExistingSignatures = XmlSignaturesManager.CountSignatures(financialStatementXmlFilePath);
            if (numberOfExistingSignatures >= ElectronicFinancialStatementSettings.MaxNumberOfSignatures)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses a strict greater-than on the sum. With a cap of 2, one existing plus one new gives
        /// 2 and is allowed, while one plus two gives 3 and is rejected.
        /// </summary>
        public override bool FileWillHaveToManySignatures(int numberOfExistingSignatures, int numberOfNewSignatures)
        {
            if (numberOfExistingSignatures + numberOfNewSignatures > ElectronicFinancialStatementSettings.MaxNumberOfSignatures)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fails only when the package has no main form, and sets shouldAttach to false on that
        /// path as well.
        /// </summary>
        public override Status CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldAttach)
        {
            PackageForm packageForm = Package.GetMainForm();
            if (packageForm == null)
            {
                shouldAttach = false;
                return new Status(false, "Nie znaleziono formularza podlegającego elektronicznemu wysyłaniu do KAS.");
            }

            OtwartyDruk otwartyDruk = FormsProvider.DrukPobierz(packageForm.Id);
            var druk = otwartyDruk == null ? null : otwartyDruk.Druk;
            bool? attachPdfToTheXml = druk == null ? (bool?)null : druk.ElectronicFinancialStatements.GeneratePdfFileWhilePassingToEdocuments;
            shouldAttach = attachPdfToTheXml.HasValue && attachPdfToTheXml.Value;
            return new Status(true);
        }

        /// <summary>
        /// Returns the exporter's result unchanged. Additional information is always exported, and
        /// quietMode is passed through.
        /// </summary>
        public override bool GeneratePdf(string destinationFilePath, bool quietMode)
        {
            return PackagePdfExporter.ExportPackageFormsToPdf(destinationFilePath, Package, FormsProvider, 
                exportAdditionalInformation: true,
                quietMode: quietMode);
        }

        /// <summary>
        /// Accepts any set of signatures without parsing them.
        /// </summary>
        public override Status CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(IEnumerable<string> xmlSignatures)
        {
            return new Status(true);
        }
    }
}
