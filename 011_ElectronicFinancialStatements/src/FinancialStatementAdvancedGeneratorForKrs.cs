/*
 * Generator variant with no signature cap, no PDF attachment and no PDF generation. Its only
 * active check rejects signatures whose references use the XML-DSig Filter 2 transform, unless the
 * injected KrsSignaturesConfigurationChecker allows them. XmlSignaturesManager parses each
 * signature string into properties, and each reference's transforms are compared
 * case-insensitively with the filter2 algorithm URI. Every offending signature adds one message,
 * and all messages are returned together in a single failure status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StatusOperacji;
using DrukProject.Entities.Package;
using DostawcaDrukowDruki.Entities;
using ElectronicFinancialStatements.ExportPdf;
using ElectronicFinancialStatements.Helpers;
using Nordazo.XmlTools.Signatures;

namespace ElectronicFinancialStatements
{
    /// <summary>
    /// Generator działający dla Krajowego Rejestru Sądowego
    /// </summary>
    public class FinancialStatementAdvancedGeneratorForKrs : FinancialStatementAdvancedGenerator
    {
        /// <summary>
        /// Algorithm URI of the filter2 transform. It is set once in the constructor and compared
        /// case-insensitively with every reference transform.
        /// </summary>
        private readonly string XmlDsigFilter2ReferenceAlgorithm;
        /// <summary>
        /// Supplies the AllowSignaturesWithXmlDsigFilter2 switch; when it is true, no signature is
        /// ever flagged.
        /// </summary>
        private readonly KrsSignaturesConfigurationChecker KrsSignaturesConfigurationChecker;
        
        public FinancialStatementAdvancedGeneratorForKrs(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, IFormsPdfExporter packagePdfExporter, XmlSignaturesManager xmlSignaturesManager, 
            KrsSignaturesConfigurationChecker krsSignaturesConfigurationChecker)
            : base(package, formsProvider, packagePdfExporter, xmlSignaturesManager)
        {
            XmlDsigFilter2ReferenceAlgorithm = "http://www.w3.org/2002/06/xmldsig-filter2";
            KrsSignaturesConfigurationChecker = krsSignaturesConfigurationChecker;
        }

        /// <summary>
        /// Never reports a full file, so the number of signatures is not limited.
        /// </summary>
        public override bool FileHasMaxNumberOfSignatures(string financialStatementXmlFilePath)
        {
            return false;
        }

        public override bool FileWillHaveToManySignatures(int numberOfExistingSignatures, int numberOfNewSignatures)
        {
            return false;
        }

        public override Status CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldAttach)
        {
            shouldAttach = false;
            return new Status(true);
        }

        /// <summary>
        /// Returns false without exporting anything.
        /// </summary>
        public override bool GeneratePdf(string destinationFilePath, bool quietMode)
        {
            return false;
        }

        public override Status CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(IEnumerable<string> xmlSignatures)
        {
            // Null or empty input passes without any parsing.
            if (xmlSignatures == null || !xmlSignatures.Any())
            {
                return new Status(true);
            }

            var sb = new StringBuilder();
            int counter = 0;
            foreach (var xmlSignature in xmlSignatures)
            {
                XmlSignatureProperties signatureProperties = XmlSignaturesManager.GetXmlSignatureProperties(xmlSignature);
                // A signature is flagged only when its parsed properties and reference list are
                // non-null and any transform of any reference matches. A null properties result is
                // skipped without a message.
                if (!KrsSignaturesConfigurationChecker.AllowSignaturesWithXmlDsigFilter2 && 
                    signatureProperties != null &&
                    signatureProperties.SignatureReferences != null &&
                    signatureProperties.SignatureReferences.Any(o => o.Transforms.Any(o1 => string.Compare(o1.Algorithm, XmlDsigFilter2ReferenceAlgorithm, ignoreCase: true) == 0)))
                {
                    // counter holds the number of flagged signatures so far. From the second one
                    // on, an empty line goes first, so two flagged signatures give a message, a
                    // blank line, and a message.
                    if (counter > 0)
                    {
                        sb.AppendLine("");
                    }
                    sb.AppendLine("Podpis certyfikatem [" + signatureProperties.SubjectName + "] zawiera niedopuszczalne środowisko transformacji: [" + XmlDsigFilter2ReferenceAlgorithm  + "].");

                    counter++;
                }
            }

            // Any appended text means at least one signature was flagged, so the whole batch fails
            // with every message together.
            if (sb.Length > 0)
            {
                return new Status(false, sb.ToString());
            }
            return new Status(true);
        }
    }
}
