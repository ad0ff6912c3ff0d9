using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BraneTor.Tests.FormsWebService;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Loggers;
using DostawcaDrukowProject.FormsManager.Update;
using DostawcaDrukowProject.Update;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using Nordazo.InternetConnection;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;
using Xunit;

namespace BraneTor.Tests.MainWindow
{
    /// <summary>
    /// What the main window asks the forms service (its stand-in): the start page's topic list and newest forms, the
    /// fill-in examples of the open form, and the form updates of the open package, which the window's update helper
    /// (PackageFormsUpdateHelperWithUI, on the helper of 005) finds before applying them.
    /// </summary>
    public class FormsServiceJobsTests
    {
        public FormsServiceJobsTests()
        {
            // Every test here calls the service. Asserting it in the constructor fails each test
            // up front when the service is missing.
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        [Fact]
        public void StartPageListsTheTopicsAndTheNewestFormsNewestFirst()
        {
            using (var klient = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                KomunikatListaDzialowGlownych dzialy = klient.ListaDzialowGlownych();
                KomunikatOstatnieZmianyDruki zmiany = klient.DrukiOstatnieZmiany(UstawieniaProgram.LiczbaOstatnichZmianBazaDruki);

                Assert.True(dzialy.Status);
                Assert.Contains(dzialy.ListaDzialowGlownych, d => d.Nazwa == "Jednolity Plik Kontrolny");
                Assert.True(zmiany.Status);
                // Only the first three entries are checked, newest first. How many are asked for
                // comes from LiczbaOstatnichZmianBazaDruki.
                Assert.Equal(new[] { "VAT-7", "PIT-36", "PIT/B" }, zmiany.ListaDrukow.Take(3).Select(d => d.NazwaSkrocona));
                // Version 21 of form 101 is the newest. The update test below opens version 20 of
                // the same form and expects this newer one.
                Assert.Equal(21, zmiany.ListaDrukow.First().IdWersja);
            }
        }

        [Fact]
        public void FillInExamplesOfAFormVersionAreListedAndServedAndAFormWithoutThemHasNone()
        {
            using (var klient = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                PrzykladyWypelnien vat7 = klient.PobierzPrzykladyWypelnien(new IdDrukIdWersja { IdDruk = 101, IdWersja = 21 });
                PrzykladyWypelnien vatzd = klient.PobierzPrzykladyWypelnien(new IdDrukIdWersja { IdDruk = 102, IdWersja = 5 });

                Assert.True(vat7.Status);
                PrzykladWypelnienia przyklad = Assert.Single(vat7.Przyklady);
                Assert.Equal("Przykład wypełnienia VAT-7", przyklad.ToString());
                using (var web = new WebClient())
                    Assert.NotEmpty(web.DownloadData(przyklad.Adres));
                Assert.True(vatzd.Status);
                // A form without examples may come back with null or with an empty array. Both
                // count as none.
                Assert.True(vatzd.Przyklady == null || vatzd.Przyklady.Length == 0);
            }
        }

        [Fact]
        public async Task UpdateHelperFindsTheNewerVersionOfAnOpenFormAndStopsWhenCancelled()
        {
            var form = new PackageForm(new RelatedForm { IdDrukSerwis = 101, IdWersjaSerwis = 20, NazwaSkrocona = "VAT-7", NazwaPelna = "Deklaracja dla podatku od towarów i usług" });
            // Both forms start at file version 2. The main form is on service version 20, and the
            // attachment is on version 5, the same one listed above.
            form.WersjaPliku = 2;
            var attachment = new PackageForm(new RelatedForm { IdDrukSerwis = 102, IdWersjaSerwis = 5, NazwaSkrocona = "VAT-ZD", NazwaPelna = "Zawiadomienie o skorygowaniu podstawy opodatkowania" });
            attachment.WersjaPliku = 2;
            form.PackageForms.Add(attachment);
            var package = new Package();
            package.PackageForms.Add(form);
            var manager = new FormsManager(new FileDownloader(), new ApplicationInfo(AplikacjeWykorzystujaceDruki.BRANETOR, "BraneTor", new Version(3, 0, 11, 0)));
            var helper = new PackageFormsUpdateHelperWithoutUI(manager, false, null);
            var logger = new StatusLoggerWithCollectionOfEntries();

            DrukiPaczkaInfo info = await helper.PackageFormsDownloadInfoFromServer(package, logger, CancellationToken.None);
            var update = new PackageUpdateInfo();
            update.GeneratePackageUpdateInfo(package, info);

            Assert.False(logger.ThereWasError);
            // Only one entry is reported, and it is the main form. The attachment at version 5
            // yields none.
            PackageFormUpdateInfo zmiana = Assert.Single(update.UpdateInfoCollection);
            Assert.Same(form, zmiana.PackageForm);
            Assert.True(zmiana.FormFileHasChanged);

            var anulowany = new CancellationTokenSource();
            // The token is cancelled before the call. The helper then returns null and records an
            // error instead of throwing.
            anulowany.Cancel();
            Assert.Null(await helper.PackageFormsDownloadInfoFromServer(package, logger, anulowany.Token));
            // The logger is reused. ThereWasError was false after the first call, so it turns true
            // only from the cancelled one.
            Assert.True(logger.ThereWasError);
        }
    }
}
