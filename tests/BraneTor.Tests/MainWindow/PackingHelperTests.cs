using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using BraneTor.PackingFiles;
using DrukProject.Deklaracje.Enums;
using DrukProject.Entities.Package;
using DrukProject.ExternalAttachments.AttachmentsPacker;
using DrukProject.Interfejsy;
using Xunit;

namespace BraneTor.Tests.MainWindow
{
    /// <summary>
    /// The main window packs a package's external attachments through PackingHelper before an
    /// e-declaration is sent; the archive must respect the declaration's size limit.
    /// </summary>
    public class PackingHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorPacking" + Guid.NewGuid().ToString("N"));

        public PackingHelperTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AttachmentsArePackedOnlyWhenTheDeclarationAsksAndWithinItsLimit()
        {
            string plik = Path.Combine(folder, "skan.bin");
            // 1,500,000 seeded random bytes barely compress. The archive stays about 1.5 MB
            // whichever way a MB is counted, so it is above a 1 MB limit and below a 2 MB one, the
            // same on every run.
            var losowe = new byte[1500000];
            new Random(7).NextBytes(losowe);
            File.WriteAllBytes(plik, losowe);
            var pakiet = new Zalaczniki(new FileToPack("skan.bin", plik));
            string zip = Path.Combine(folder, "zalaczniki.zip");

            var bezGenerowania = new PackingHelper().CreateAttachmentsPackage(pakiet, new DrukProject.Deklaracje.EDeklaracje { AttachmentGenerationKind = AttachmentGenerationKind.NONE }, zip, CancellationToken.None).Result;
            Assert.True(bezGenerowania.Success);
            // NONE succeeds without writing any archive.
            Assert.False(File.Exists(zip));

            // This call has its own path, so zip is written only by the NONE call and the
            // within-limit call.
            var zaDuze = new PackingHelper().CreateAttachmentsPackage(pakiet, new DrukProject.Deklaracje.EDeklaracje { AttachmentGenerationKind = AttachmentGenerationKind.ALL, AttachmentArchiveMaxFileSizeInMB = 1 }, Path.Combine(folder, "za_duze.zip"), CancellationToken.None).Result;
            Assert.False(zaDuze.Success);
            // The failure message names the limit.
            Assert.Contains("1 MB", zaDuze.Message);

            var wLimicie = new PackingHelper().CreateAttachmentsPackage(pakiet, new DrukProject.Deklaracje.EDeklaracje { AttachmentGenerationKind = AttachmentGenerationKind.ALL, AttachmentArchiveMaxFileSizeInMB = 2 }, zip, CancellationToken.None).Result;
            Assert.True(wLimicie.Success, wLimicie.Message);
            using (var archiwum = Ionic.Zip.ZipFile.Read(zip))
            {
                Assert.True(archiwum.ContainsEntry("skan.bin"));
            }
        }

        /// <summary>
        /// A package whose external attachments are the given files; the packing reads nothing else.
        /// </summary>
        private class Zalaczniki : IGeneralFormsContainer
        {
            private readonly List<FileToPack> pliki;

            public Zalaczniki(params FileToPack[] pliki)
            {
                // The arguments are copied into a new list, so the list returned is not the
                // caller's array.
                this.pliki = new List<FileToPack>(pliki);
            }

            public List<FileToPack> GetExternalAttachmentsToPack() => pliki;

            /// <summary>
            /// Every member but the attachment list throws, so the test fails if packing starts
            /// reading anything else.
            /// </summary>
            public List<string> GetAllExternalAttachmentsFileNames() => throw new NotSupportedException();
            public string GetPathToExtractedFormFolder(Guid packageFormId) => throw new NotSupportedException();
            public IGeneralFormsContainerElement GetMainForm() => throw new NotSupportedException();
            public IGeneralFormsContainerElement GetMainForm(PackageForm packageForm) => throw new NotSupportedException();
            public IGeneralFormsContainerElement GetMainForm(Guid packageFormId) => throw new NotSupportedException();
            public IEnumerable<IGeneralFormsContainerElement> GetPackageChildren(Guid id) => throw new NotSupportedException();
            public IEnumerable<IGeneralFormsContainerElement> GetPackageForms() => throw new NotSupportedException();
            public IEnumerable<IGeneralFormsContainerElement> GetPackageFormsSorted() => throw new NotSupportedException();
            /// <summary>
            /// The event accepts and drops handlers instead of throwing, so subscribing is
            /// harmless.
            /// </summary>
            public event NotifyCollectionChangedEventHandler PackageFormsCollectionHasChanged { add { } remove { } }
            public IGeneralFormsContainerElement GetPackageForm(Guid id) => throw new NotSupportedException();
            public IGeneralFormsContainerElement GetParentForm(IGeneralFormsContainerElement form) => throw new NotSupportedException();
            public bool IsMainForm(IGeneralFormsContainerElement element) => throw new NotSupportedException();
        }
    }
}
