/*
 * Describes where the file-metric tool's artifacts lie inside an extracted form directory. These
 * artifacts are the compiled assembly, C# source, strong-name key, XSD and XML files. Every file
 * path is built on GetPathToDirectoryWithFiles, so relocating that one directory moves all of
 * them. The fixed overrides carry XmlIgnore, which keeps these computed values out of XML
 * serialization.
 */
#region

using System.IO;
using System.Xml.Serialization;
using DrukProject.Deklaracje;
using WzoryDrukowUstawienia;

#endregion

namespace DrukProject.ElectronicFinancialStatements.FileMetric
{
    public class FileMetricInfo : DeklaracjeInfoBase
    {
        [XmlIgnore]
        public override bool EditParentFormParameters
        {
            get { return false; }
        }

        [XmlIgnore]
        public override bool EditDescription
        {
            get { return false; }
        }

        [XmlIgnore]
        public override string NamespaceName
        {
            // The namespace is the shared formulas namespace plus a dot and the literal segment,
            // giving "<settings namespace>.FormulasNs1".
            get { return ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasNamespace + "." + "FormulasNs1"; }
        }

        [XmlIgnore]
        public override string OnlineServiceAddress
        {
            // Service address, service name and the namespace suffix all use the same literal.
            get { return "FormulasNs1"; }
        }

        [XmlIgnore]
        public override string OnlineServiceName
        {
            get { return "FormulasNs1"; }
        }

        [XmlIgnore]
        public override string NazwaPlikuKlasy
        {
            // This returns the same file name that GetPathToCsFile appends, so the class-file name
            // and the source path stay consistent.
            get { return ElectronicFinancialStatementSettings.ToolFileMetricsCsFileName; }
        }

        public override string GetPathToAssembly(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm),
                ElectronicFinancialStatementSettings.ToolFileMetricsAssemblyName);
        }

        public override string GetPathToCsFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm),
                ElectronicFinancialStatementSettings.ToolFileMetricsCsFileName);
        }

        /// <summary>
        /// Resulting layout is pathToExtractedForm, then DirectoryWithFiles, then
        /// ToolFileMetricsDirectory. Path.Combine drops the earlier segments if a later one is
        /// rooted.
        /// </summary>
        public override string GetPathToDirectoryWithFiles(string pathToExtractedForm)
        {
            return Path.Combine(pathToExtractedForm,
                ElectronicFinancialStatementSettings.DirectoryWithFiles,
                ElectronicFinancialStatementSettings.ToolFileMetricsDirectory);
        }

        public override string GetPathToStrongNameKeyFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm),
                ElectronicFinancialStatementSettings.ToolFileMetricsStrongNameKeyFileName);
        }

        /// <summary>
        /// Despite the Xds spelling of the method name, it resolves the XSD file name from the
        /// settings.
        /// </summary>
        public override string GetPathToXdsFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm),
                ElectronicFinancialStatementSettings.ToolFileMetricsXsdFileName);
        }

        public override string GetPathToXmlFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm),
                ElectronicFinancialStatementSettings.ToolFileMetricsXmlFileName);
        }
    }
}
