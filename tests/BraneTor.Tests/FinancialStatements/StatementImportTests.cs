using System;
using BraneTor.FinancialStatements.Import;
using DostawcaDrukowProject.Calculations.Helpers;
using DrukProject.Enums;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    // The statement import of the main window: ImporterFactory chooses the importer from the chosen file. The import itself
    // suspends the open forms' calculations and carries values over through each destination form's import formula
    // (OtwartyDruk.ObliczeniaImportDanychWykonaj on the forms provider, DostawcaDrukowDruki): those classes do not load
    // under Mono and the forms' calculations assembly does not compile, so no values are carried over here.
    public class StatementImportTests
    {
        [Fact]
        public void ImporterIsChosenByTheFileExtension_AnyCase_AndAnotherFileHasNone()
        {
            var application = new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0));

            Importer package = ImporterFactory.GetImporter("/dane/Bilans 2024.DZIP", application);
            Importer statement2017 = ImporterFactory.GetImporter("/dane/bilans.sf2017", application);

            Assert.IsType<BraneTorImporter>(package);
            Assert.True(package.AskBilansImportOption);
            Assert.Equal("/dane/Bilans 2024.DZIP", package.ImportSourceFilePath);
            Assert.IsType<BilansNordazo2017Importer>(statement2017);
            Assert.False(statement2017.AskBilansImportOption);
            Assert.Null(ImporterFactory.GetImporter("/dane/bilans.xml", application));
            Assert.Null(ImporterFactory.GetImporter("/dane/dzip", application));
        }
    }
}
