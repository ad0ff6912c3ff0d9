/*
 * Creates the financial statement manager window for a given statement kind. It assembles a
 * FinancialStatementViewModel from the generator, files manager, step manager and validators that
 * kind needs. KRS, KAS, and the US and SAMORZ_ZAKL_BUDZETOWY kinds each get their own title and
 * generator. Only KAS receives a server configuration, an API client, the package, a UPO retry
 * count and the additional-documents manager. Any other kind yields null instead of a window, so
 * callers must check the result.
 */
using ElectronicFinancialStatements.KasApi.Client;
using ElectronicFinancialStatements.KasApi.Configuration;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DostawcaDrukowDruki.Entities;
using Nordazo.XmlTools.Signatures;
using ElectronicFinancialStatements.Enums;
using ElectronicFinancialStatements.ExportPdf;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.ViewModels;

namespace ElectronicFinancialStatements.Views
{
    /// <summary>
    /// Declared abstract and holding only a static method, so it is used without creating
    /// instances.
    /// </summary>
    public abstract class FinancialStatementMainWindowFactory
    {
        #region Public Methods

        /// <summary>
        /// Arguments a kind does not use are simply not forwarded. For example, upoManager reaches
        /// the view model for KRS and KAS but not for US.
        /// </summary>
        public static FinancialStatementManagerWindow GetWindow(FinancialStatementKind statementKind,
            Package package,
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider,
            IXmlXsdValidator xmlXsdValidator,
            IManageFinancialStatementStatus documentUpdater,
            IGettingUpo upoManager,
            IPackageSaver packageSaver,
            IFormsPdfExporter packagePdfExporter,
            int numberOfTriesToGetUpo,
            bool openUpoStep,
            IAdditionalDocumentsManager additionalDocumentsManager)
        {
            // Read once per call; it decides whether the KAS configuration is built for the test
            // server.
            bool testConfiguration = FSAddresses.TestServer;
            FinancialStatementViewModel viewModel = null;
            Configuration configuration = null;

            switch (statementKind)
            {
                case FinancialStatementKind.KRS:
                    // KRS gets a signatures configuration checker in its generator and no
                    // configuration, client or package. Its UPO try count is zero, and both
                    // size-validator slots hold FinancialStatementFileSizeValidatorAlwaysOk.
                    viewModel = new FinancialStatementViewModel(Texts.ElectronicFinancialStatements.WindowTitleForKrs, 
                        new FinancialStatementAdvancedGeneratorForKrs(package, formsProvider, packagePdfExporter,
                            new XmlSignaturesManager(),
                            new KrsSignaturesConfigurationChecker()),
                        package.KrsFilesManager,
                        new StepsManager(statementKind, openUpoStep),
                        xmlXsdValidator,
                        null,
                        null,
                        null,
                        documentUpdater,
                        upoManager,
                        packageSaver,
                        0, 
                        new FinancialStatementFileSizeValidatorAlwaysOk(),
                        new FinancialStatementFileSizeValidatorAlwaysOk(),
                        null,
                        new XmlSignaturesManager());
                    break;
                case FinancialStatementKind.KAS:
                    // Built before the view model because the same configuration instance is given
                    // both to the view model and to the KasApiClient.
                    configuration = ConfigCreator.Get(testConfiguration);
                    // KAS is the only kind whose first size validator is the KAS one and whose UPO
                    // try count comes from numberOfTriesToGetUpo. It is also the only kind to pass
                    // additionalDocumentsManager.
                    viewModel = new FinancialStatementViewModel(Texts.ElectronicFinancialStatements.WindowTitleForKas,
                        new FinancialStatementAdvancedGeneratorForKas(package, formsProvider, packagePdfExporter,
                            new XmlSignaturesManager()),
                        package.KasFilesManager,
                        new StepsManager(statementKind, openUpoStep),
                        xmlXsdValidator,
                        configuration,
                        new KasApiClient(configuration),
                        package,
                        documentUpdater,
                        upoManager,
                        packageSaver,
                        numberOfTriesToGetUpo, 
                        new FinancialStatementFileSizeValidatorForKas(), 
                        new FinancialStatementFileSizeValidatorAlwaysOk(),
                        additionalDocumentsManager,
                        new XmlSignaturesManager());
                    break;
                default:
                    // US and SAMORZ_ZAKL_BUDZETOWY share the US title and generator. They get no
                    // files manager, XSD validator, configuration, client, package, UPO manager or
                    // additional-documents manager.
                    if (statementKind == FinancialStatementKind.US
                        || statementKind == FinancialStatementKind.SAMORZ_ZAKL_BUDZETOWY)
                    {
                        viewModel = new FinancialStatementViewModel(Texts.ElectronicFinancialStatements.WindowTitleForUs,
                            new FinancialStatementAdvancedGeneratorForUs(package, formsProvider, packagePdfExporter,
                            new XmlSignaturesManager()), null,
                            new StepsManager(statementKind, openUpoStep),
                            null, null, null, null,
                            documentUpdater, null, packageSaver, 0,
                            new FinancialStatementFileSizeValidatorAlwaysOk(),
                            new FinancialStatementFileSizeValidatorAlwaysOk(),
                            null, new XmlSignaturesManager());
                    }
                    break;
            }

            // Reached by any kind outside the three branches above.
            if (viewModel == null)
            {
                return null;
            }

            var window = new FinancialStatementManagerWindow(viewModel);

            return window;
        }

        #endregion
    }
}
