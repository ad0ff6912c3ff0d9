using DostawcaDrukowProject.Entities;
using DrukProject.Entities.Package;

namespace ElectronicFinancialStatements.ExportPdf
{
    /// <summary>
    /// Exports the package's forms to one PDF file (the e-declarations window implements it); the
    /// tax-office and KAS generators hand their PDF on to it.
    /// </summary>
    public interface IFormsPdfExporter
    {
        bool ExportPackageFormsToPdf(string destinationFilePath, Package package, DostawcaDrukow formsProvider,
            bool exportAdditionalInformation, bool quietMode);
    }
}
