/*
 * Generator variant that does not limit signatures, never attaches a PDF to the XML, and accepts
 * every signature without inspecting its transforms. Its only active work is PDF export, delegated
 * to PackagePdfExporter with additional information included.
 */
using System.Collections.Generic;
using DostawcaDrukowDruki.Entities;
using DrukProject.Entities.Package;
using ElectronicFinancialStatements.ExportPdf;
using StatusOperacji;
using Nordazo.XmlTools.Signatures;

namespace ElectronicFinancialStatements
{
    public class FinancialStatementAdvancedGeneratorForUs : FinancialStatementAdvancedGenerator
    {
        public FinancialStatementAdvancedGeneratorForUs(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, IFormsPdfExporter packagePdfExporter, XmlSignaturesManager xmlSignaturesManager) 
            : base(package, formsProvider, packagePdfExporter, xmlSignaturesManager)
        { 
        }

        /// <summary>
        /// Together with FileWillHaveToManySignatures, this never blocks signing, whatever the
        /// count.
        /// </summary>
        public override bool FileHasMaxNumberOfSignatures(string financialStatementXmlFilePath)
        {
            return false;
        }

        public override bool FileWillHaveToManySignatures(int numberOfExistingSignatures, int numberOfNewSignatures)
        {
            return false;
        }

        /// <summary>
        /// shouldAttach is always false and the status always succeeds, even though GeneratePdf
        /// below still exports when called directly.
        /// </summary>
        public override Status CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldAttach)
        {
            shouldAttach = false;
            return new Status(true);
        }

        public override bool GeneratePdf(string destinationFilePath, bool quietMode)
        {
            return PackagePdfExporter.ExportPackageFormsToPdf(destinationFilePath, Package, FormsProvider, 
                exportAdditionalInformation: true,
                quietMode: quietMode);
        }

        /// <summary>
        /// Always succeeds, whatever signatures are passed, including null.
        /// </summary>
        public override Status CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(IEnumerable<string> xmlSignatures)
        {
            return new Status(true);
        }
    }
}
