using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.XPath;
using BraneTor.Tests.FormsWebService;
using CommandLineHost;
using CommandLineOptions;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager.Loggers;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.Enums;
using FinancialStatements;
using JpkConverters;
using Nordazo.ExternalTasksRunner.ExitCodes;
using PelraVia.FinancialStatement.Tools.FileDownloader;
using PelraVia.FinancialStatement.Tools.FilesInformationGetter;
using PelraVia.FinancialStatement.Tools.XmlParser;
using PelraVia.General.Tools;
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.FilesInformationGetter;
using PelraVia.Jpk.Tools.FilesInformationGetter;
using PelraVia.Jpk.Tools.XmlConverter;
using PelraVia.Jpk.Tools.XmlParser;
using TaskSelection;
using WzoryDrukowWebService;
using Xunit;

namespace BraneTor.Tests.Runner
{
    /// <summary>
    /// The runner's start (019 App.AppStartup) after its arguments are parsed: the task picked for the operation
    /// (TaskSelector.SelectTask), then the task's converter (003) turning the XML into a .nordazo package from the
    /// template the forms service stand-in serves. The task itself (ExportTaskBase.Execute) shows WPF's message
    /// window and runs on Windows only, so the tests call the converter it runs.
    /// </summary>
    [Collection("FileLocker")]
    public class RunnerTaskTests
    {
        static RunnerTaskTests()
        {
            // The selection reads the activation from HKLM: the activation tests' own registry and service stand-in
            // are set up first.
            RuntimeHelpers.RunClassConstructor(typeof(Activation.AktywacjaAplikacjiTests).TypeHandle);
        }

        private static readonly ApplicationInfo Application = new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0));

        private static RunOptions Arguments(string operation, string version)
        {
            return new ArgumentParser().ParseCommandLine(new[] { "--Operation", operation, "--ApplicationVersion", version, "--ApplicationId", "1", "--ApplicationName", "BraneTor" });
        }

        public RunnerTaskTests()
        {
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        [Fact]
        public void OperationPicksItsTaskAndAnUnknownOneEndsTheRunAsAnUndefinedOperation()
        {
            // The operation names are hidden strings of the runner: their placeholders (#0 financial statement, #72 JPK).
            Assert.IsType<FinancialStatementTask>(TaskSelector.SelectTask(Arguments("#0", "3.0.11.0")));
            Assert.IsType<JpkTask>(TaskSelector.SelectTask(Arguments("#72", "3.0.11.0")));

            // No task: AppStartup ends before the database check with UNDEFINED_OPERATION, which the caller shows.
            Assert.Null(TaskSelector.SelectTask(Arguments("ImportJpk", "3.0.11.0")));
            ExitCode undefined = ExitCodesFactory.GetExitCode(ExitCodeValues.UNDEFINED_OPERATION);
            Assert.Equal(2, undefined.ExitCodeValue);
            Assert.True(undefined.DisplayErrorMessage);
            Assert.Equal("Brak zdefiniowanej obsługi operacji do wykonania.", undefined.Description);

            // A version that is no System.Version throws in the selection, which AppStartup ends with EXCEPTION.
            Assert.NotNull(Arguments("#0", "trzy"));
            Assert.ThrowsAny<Exception>(() => TaskSelector.SelectTask(Arguments("#0", "trzy")));
        }

        [Fact]
        public void ConversionStopsAtTheLicenceAndBehindItTheStandInsTemplateIsDownloadedAndRefusedAsNoPackage()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string statementXml = Path.Combine(folder, "sprawozdanie.xml");
            Directory.CreateDirectory(folder);
            File.WriteAllText(statementXml, "<JednostkaInna><Naglowek><KodSprawozdania kodSystemowy=\"SFJINZ (1)\" wersjaSchemy=\"1-0\">SprFinJednostkaInnaWZlotych</KodSprawozdania>"
                + "<WariantSprawozdania>1</WariantSprawozdania></Naglowek></JednostkaInna>");
            try
            {
                string statementTemplate;
                string jpkTemplate;
                using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    statementTemplate = new FinancialStatementFilesInformationGetter(client).GetFilesInformation(new FinancialStatementParams
                    {
                        KodFormularza = "SprFinJednostkaInnaWZlotych", KodSystemowy = "SFJINZ (1)", WariantFormularza = "1", WersjaSchemy = "1-0", LiczbaKolumn = 2
                    }).Files.First().FilePath;
                    jpkTemplate = new JpkFilesInformationGetter(client).GetFilesInformation(new DeclarationParams
                    {
                        KodFormularza = "JPK_FA", KodSystemowy = "JPK_FA (4)", WariantFormularza = "4", WersjaSchemy = "1-0"
                    }).Files.Single().FilePath;
                }

                // The statement task's converter as the runner builds it: without an active commercial licence
                // (the activation stand-in refuses every key) nothing is downloaded; its message is a placeholder.
                var statementConverter = TaskSelector.CreateFinancialStatementConverter(Application);
                var refused = new StatusLoggerWithCollectionOfEntries();
                string statementResult = statementConverter.Convert(statementXml, TypeOfCalculationsUnit.ZLOTOWKI, Path.Combine(folder, "statement"),
                    statementTemplate, refused, CancellationToken.None, Application.AppVersion).Result;

                Assert.Equal(string.Empty, statementResult);
                Assert.Equal("#5392", refused.GetErrors().Single().Message);
                Assert.False(Directory.Exists(Path.Combine(folder, "statement")));

                // Behind the licence: the JPK task's converter (built as TaskSelector builds it) downloads the template,
                // which the stand-in serves as a plain file, no package: unpacking refuses it and the download folder
                // goes. A real template would go on to the forms provider (DostawcaDrukowDruki, WPF-typed: Windows only).
                var jpkConverter = new JpkXmlIntoNordazoConverter(new FileDownloader(new Nordazo.InternetConnection.FileDownloader()), true,
                    new DostawcaDrukowProject.FormsManager.FormsManager(new Nordazo.InternetConnection.FileDownloader(), Application),
                    new PackageFormReloaderWithEmptyLogic(), new DostawcaDrukowProject.Saving.PackageSaver(), new JpkXmlConverterMessages(), Application);
                var notPackage = new StatusLoggerWithCollectionOfEntries();
                string jpkResult = jpkConverter.Convert(statementXml, TypeOfCalculationsUnit.NONE, Path.Combine(folder, "jpk"),
                    jpkTemplate, notPackage, CancellationToken.None, Application.AppVersion).Result;

                Assert.Equal(string.Empty, jpkResult);
                Assert.Equal("Cannot find central directory", notPackage.GetErrors().Single().Message);
                Assert.False(Directory.Exists(Path.Combine(folder, "jpk")));

                // A template address the stand-in does not serve fails the download with the converter's message.
                var missing = new StatusLoggerWithCollectionOfEntries();
                jpkConverter.Convert(statementXml, TypeOfCalculationsUnit.NONE, Path.Combine(folder, "jpk"), jpkTemplate + ".brak", missing, CancellationToken.None, Application.AppVersion).Wait();
                Assert.Equal(new JpkXmlConverterMessages().ErrorWhileDownloadingNordazoFile, missing.GetErrors().Single().Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void XmlWithNoKnownHeaderIsRefusedByTheHeaderReads()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<JPK><Naglowek><KodFormularza kodSystemowy=\"JPK_FA (4)\" wersjaSchemy=\"1-0\">JPK_FA</KodFormularza>"
                    + "<WariantFormularza>4</WariantFormularza></Naglowek></JPK>");
                var statement = new FinancialStatementXmlParser();
                statement.LoadXml(path);
                var jpk = new JpkXmlParser();
                jpk.LoadXml(path);

                // No statement header below the root: FinancialStatementConversionManager logs
                // ErrorWhileGettingFinancialStatementInfoFromXmlFile and starts no runner.
                Assert.Null(statement.GetStatementInfo());
                // The JPK header's XPath is a hidden string: its placeholder (#0) is no path, so every JPK file is
                // refused; JpkConversionManager logs the exception's message.
                Assert.Throws<XPathException>(() => jpk.GetJpkInfo());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
