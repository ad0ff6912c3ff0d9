using System;
using System.Threading;
using BraneTor.Tests.FormsWebService;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Loggers;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using Nordazo.InternetConnection;
using Xunit;

namespace BraneTor.Tests.FormsProvider
{
    /// <summary>
    /// A package holding one form (no attachment) is checked for updates: the forms service (its stand-in) is asked
    /// through both overloads of FormsManager.GetFormsInfoFromServer, the one of the import check
    /// (CheckIfThereIsPackageUpdate) and the cancellable one of the update helpers, and its answer is read.
    /// </summary>
    public class OneFormPackageUpdateTests
    {
        public OneFormPackageUpdateTests()
        {
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        [Fact]
        public void AOneFormPackageIsAskedAboutAndTheNewerFileOfItsFormIsFound()
        {
            var pit36 = new PackageForm(new RelatedForm { IdDrukSerwis = 201, IdWersjaSerwis = 28, NazwaSkrocona = "PIT-36", NazwaPelna = "Zeznanie o wysokości osiągniętego dochodu" });
            pit36.WersjaPliku = 3;
            var package = new Package();
            package.PackageForms.Add(pit36);
            var manager = new FormsManager(new FileDownloader(), new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0)));
            var logger = new StatusLoggerWithCollectionOfEntries();

            var status = manager.CheckIfThereIsPackageUpdate(package, logger, out bool needsToBeUpdated);
            Assert.True(status.Success, status.Message);
            Assert.True(needsToBeUpdated);

            var info = manager.GetFormsInfoFromServer(package, CancellationToken.None, logger);
            Assert.NotNull(info);
            var update = new PackageUpdateInfo();
            update.GeneratePackageUpdateInfo(package, info);
            PackageFormUpdateInfo change = Assert.Single(update.UpdateInfoCollection);
            Assert.Same(pit36, change.PackageForm);
            Assert.Equal(4, change.DrukPaczkaInfo.DrukPaczka.IdWersjaPlik);
            Assert.True(change.FormFileHasChanged);

            pit36.WersjaPliku = 4;
            update = new PackageUpdateInfo();
            update.GeneratePackageUpdateInfo(package, manager.GetFormsInfoFromServer(package, CancellationToken.None, logger));
            Assert.False(Assert.Single(update.UpdateInfoCollection).FormFileHasChanged);
            Assert.False(logger.ThereWasError);
        }
    }
}
