using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
    public class FormsManagerUpdateTests
    {
        public FormsManagerUpdateTests()
        {
            // Fails the whole class up front if the service the manager queries cannot be
            // obtained.
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        /// <summary>
        /// Builds a form with its service id, version and local file version. The update check
        /// compares WersjaPliku with the server's newest file.
        /// </summary>
        private static PackageForm Form(int idDruk, int idWersja, string nazwaSkrocona, string nazwaPelna, int wersjaPliku)
        {
            var form = new PackageForm(new RelatedForm { IdDrukSerwis = idDruk, IdWersjaSerwis = idWersja, NazwaSkrocona = nazwaSkrocona, NazwaPelna = nazwaPelna });
            form.WersjaPliku = wersjaPliku;
            return form;
        }

        [Fact]
        public async Task FormsChangedOnTheServerAreFoundAndTheUpdateBringsThePackageUpToDate()
        {
            var main = Form(101, 21, "VAT-7", "Deklaracja dla podatku od towarów i usług", 5);
            main.HasFillInExamples = true;
            main.HasInformationsAboutForm = true;
            // The update is expected to replace this outdated full name with the server's current
            // one.
            var attachment = Form(102, 5, "VAT-ZD", "Zawiadomienie (dawna nazwa)", 2);
            main.PackageForms.Add(attachment);
            var package = new Package();
            package.PackageForms.Add(main);
            var manager = new FormsManager(new FileDownloader(), new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0)));
            var logger = new StatusLoggerWithCollectionOfEntries();

            // The check must see the change before the update runs, or the second check below
            // would prove nothing.
            var status = manager.CheckIfThereIsPackageUpdate(package, logger, out bool needsToBeUpdated);
            Assert.True(status.Success, status.Message);
            Assert.True(needsToBeUpdated);

            var updateInfo = new PackageUpdateInfo();
            // Update info is built from a single server answer, and UpdatePackageFormsAsync
            // applies only what it lists.
            updateInfo.GeneratePackageUpdateInfo(package, manager.GetFormsInfoFromServer(package, logger));
            await manager.UpdatePackageFormsAsync(logger, updateInfo, package, null, null, false);

            Assert.False(logger.ThereWasError, string.Join("; ", logger.GetErrors().Select(e => e.Message)));
            Assert.Equal("Zawiadomienie o skorygowaniu podstawy opodatkowania", attachment.NazwaPelna);
            // After the update the main form's related forms are 102 and 103, in that order.
            Assert.Equal(new[] { 102, 103 }, main.RelatedForms.Select(r => r.IdDrukSerwis));
            // Once updated, a second check must report nothing left to update.
            Assert.True(manager.CheckIfThereIsPackageUpdate(package, logger, out needsToBeUpdated).Success);
            Assert.False(needsToBeUpdated);
        }

        /// <summary>
        /// A package of one form (no attachment) is asked about through both overloads (the import check and the
        /// cancellable one of the update helpers), and the answer is read.
        /// </summary>
        [Fact]
        public void AOneFormPackageIsAskedAboutAndTheNewerFileOfItsFormIsFound()
        {
            var pit36 = Form(201, 28, "PIT-36", "Zeznanie o wysokości osiągniętego dochodu", 3);
            var package = new Package();
            package.PackageForms.Add(pit36);
            var manager = new FormsManager(new FileDownloader(), new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0)));
            var logger = new StatusLoggerWithCollectionOfEntries();

            var status = manager.CheckIfThereIsPackageUpdate(package, logger, out bool needsToBeUpdated);
            Assert.True(status.Success, status.Message);
            Assert.True(needsToBeUpdated);

            // The cancellable overload must give the same answer as the one the import check uses.
            var info = manager.GetFormsInfoFromServer(package, CancellationToken.None, logger);
            Assert.NotNull(info);
            var update = new PackageUpdateInfo();
            update.GeneratePackageUpdateInfo(package, info);
            PackageFormUpdateInfo change = Assert.Single(update.UpdateInfoCollection);
            Assert.Same(pit36, change.PackageForm);
            // The local file version 3 is behind the server's 4, so the form file counts as
            // changed.
            Assert.Equal(4, change.DrukPaczkaInfo.DrukPaczka.IdWersjaPlik);
            Assert.True(change.FormFileHasChanged);

            // At file version 4 the form is still listed in the update info, but no longer as a
            // changed file.
            pit36.WersjaPliku = 4;
            update = new PackageUpdateInfo();
            update.GeneratePackageUpdateInfo(package, manager.GetFormsInfoFromServer(package, CancellationToken.None, logger));
            Assert.False(Assert.Single(update.UpdateInfoCollection).FormFileHasChanged);
            Assert.False(logger.ThereWasError);
        }
    }
}
