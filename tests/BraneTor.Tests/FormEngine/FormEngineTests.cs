using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Potwierdzenie;
using DrukProject.Entities.Package;
using DrukProject.ExternalAttachments.Entities;
using FileLockerProject;
using Microsoft.CSharp;
using Nordazo.InternetConnection;
using Xunit;

namespace BraneTor.Tests.FormEngine
{
    // OtwartyDruk, DostawcaDrukow (so DrukiFormsProviderCreator's provider) and a form's pages (Strona) hold WPF-typed
    // fields and cannot be loaded under Mono; these tests drive the engine's jobs below them.
    [Collection("FileLocker")]
    public class FormEngineTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance, so tests never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorSilnik" + Guid.NewGuid().ToString("N"));

        public FormEngineTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Locked files are released first, because Directory.Delete cannot remove them while
            // they are held.
            FileLocker.Instancja.UnlockLockedFiles(folder);
            Directory.Delete(folder, true);
        }

        // The declaration job (OtwartyDruk.DeklaracjaGeneruj): the form's declaration assembly is loaded into a domain
        // of its own, the calculations are created there by the facade, and the domain goes on Dispose.
        [Fact]
        public void DeclarationIsGeneratedInADomainOfItsOwnThatReportsAMissingCalculationsAssembly()
        {
            string declarationAssembly = Path.Combine(folder, "DeklaracjaTestowa.dll");
            // This compiles a minimal declaration assembly with no calculations in it, which is
            // exactly what the facade is expected to report.
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { OutputAssembly = declarationAssembly }, "namespace Deklaracja { public class Pit11 { } }");
            Assert.False(compiled.Errors.HasErrors);

            AppDomain domainUsed;
            using (var domain = new DeklaracjeIsolatedDomain<OtwartyDrukFacade>(folder, declarationAssembly))
            {
                domainUsed = domain.Domain;
                Assert.NotSame(AppDomain.CurrentDomain, domainUsed);
                // The declaration assembly must not load into the test's own domain, since only
                // unloading a domain frees its assemblies.
                Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "DeklaracjaTestowa");

                // With no calculations assembly the facade returns null and a failed status
                // instead of throwing.
                var declaration = domain.Value.GenerujDeklaracje(null, null, false, true, folder, null, out var status);

                Assert.Null(declaration);
                Assert.False(status.Success);
                Assert.Equal(DrukProject.Teksty.Bledy.Druk.ErrorMissingCalculationsAssembly, status.Message);
            }
            // Disposing the wrapper unloads its domain, so any later access to it throws.
            Assert.Throws<AppDomainUnloadedException>(() => domainUsed.FriendlyName);
        }

        [Fact]
        public void AVersion6ReceiptIsReadFromTheUpoXml()
        {
            string upoXml = Path.Combine(folder, "upo.xml");
            File.WriteAllText(upoXml,
                "<Potwierdzenie xmlns=\"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/UPO/\"><KodFormularza>PIT-11</KodFormularza>" +
                "<NumerReferencyjny>abc123</NumerReferencyjny><NIP1>5260250274</NIP1><RokCD>2025</RokCD><CelZlozenia>2</CelZlozenia>" +
                "<DataWplywu>2026-02-25T10:15:00</DataWplywu><KodUS>1471</KodUS></Potwierdzenie>");

            IUpoProvider provider = new Upo6Provider(folder, new FormsManager(new FileDownloader(), null), new FileDownloader());
            var upo = (PotwierdzenieCustom6)provider.UrzedowePotwierdzenieOdbioru(upoXml, null);

            Assert.Equal(BazaKontrahentowProject.Enums.UpoType.UPO_V6, provider.UpoType);
            // For a version 6 receipt, wersjaSchemy is the namespace of the root element.
            Assert.Equal("http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/UPO/", upo.wersjaSchemy);
            Assert.Equal("PIT-11", upo.KodFormularza);
            Assert.Equal("abc123", upo.NumerReferencyjny);
            Assert.Equal("5260250274", upo.NIP1);
            Assert.Equal("2025", upo.RokCD);
            // CelZlozenia is parsed to an int, and DataWplywu is read as the DateTime written,
            // with no time-zone shift.
            Assert.Equal(2, upo.CelZlozenia);
            Assert.Equal(new DateTime(2026, 2, 25, 10, 15, 0), upo.DataWplyniecia);
            // A missing file gives null rather than an exception.
            Assert.Null(provider.UrzedowePotwierdzenieOdbioru(Path.Combine(folder, "brak.xml"), null));
        }

        // The calculations' RemoveExternalAttachment and the provider's clearing of a form's attachments.
        [Fact]
        public void AnExternalAttachmentIsRemovedByItsFileIdAndAnUnknownIdIsReported()
        {
            var form = new PackageForm { Id = Guid.NewGuid() };
            var attachments = new ExternalAttachmentsInformation();
            var file = new PackageFile { Guid = Guid.NewGuid(), SourceFileName = "faktura.pdf", StoredFileName = "faktura.pdf" };
            attachments.Entries.Add(new ExternalAttachmentsEntry { File = file });

            // The unknown Guid is removed first to show that a failed removal leaves the list as
            // it was, so the second call still finds its entry.
            var unknown = attachments.RemoveEntry(form, Guid.NewGuid());
            var removed = attachments.RemoveEntry(form, file.Guid);

            Assert.False(unknown.Success);
            Assert.Equal(DrukProject.ExternalAttachments.Texts.ExternalAttachments.MissingEntryToRemove, unknown.Message);
            Assert.True(removed.Success);
            Assert.Empty(attachments.Entries);
        }
    }
}
