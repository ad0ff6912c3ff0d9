using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BraneTorSumator.Entities;
using WzoryDrukowMechanizmy;
using Xunit;

namespace BraneTor.Tests.Mechanizmy
{
    public class DrukProgramMechanizmyTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mechanizmy_" + Guid.NewGuid().ToString("N"));

        public DrukProgramMechanizmyTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FilesComparedByChecksumEmptyInputIsAnError()
        {
            byte[] a = Encoding.UTF8.GetBytes("abc");

            // Success means the comparison ran. Equal content sets same to true, and different
            // content still succeeds with false.
            Assert.True(DrukProgramMechanizmy.CompareFilesChecksum(a, Encoding.UTF8.GetBytes("abc"), out bool same).Success);
            Assert.True(same);
            Assert.True(DrukProgramMechanizmy.CompareFilesChecksum(a, Encoding.UTF8.GetBytes("abd"), out same).Success);
            Assert.False(same);

            // Empty input is an error, not a mismatch.
            var status = DrukProgramMechanizmy.CompareFilesChecksum(a, new byte[0], out same);
            Assert.False(status.Success);
            Assert.Equal(WzoryDrukowMechanizmy.Teksty.Bledy.BladBrakPosrednioUzytychDokumentow, status.Message);
        }

        [Fact]
        public void CanonicalFormOfBrokenXmlIsAnError()
        {
            var status = DrukProgramMechanizmy.ConvertXMLToCanonicalForm(Encoding.UTF8.GetBytes("<a><b></a>"), out byte[] result);

            Assert.False(status.Success);
            // On failure the output stays null.
            Assert.Null(result);
        }

        private class Odpowiedz
        {
            public string ReferenceNumber { get; set; }
            public int TimeoutInSec { get; set; }
        }

        [Fact]
        public void JsonParsedIntoObjectOrNull()
        {
            var parsed = DrukProgramMechanizmy.ParseJson<Odpowiedz>("{\"ReferenceNumber\":\"abc\",\"TimeoutInSec\":900}");

            Assert.Equal("abc", parsed.ReferenceNumber);
            Assert.Equal(900, parsed.TimeoutInSec);
            // A body that is not JSON gives null instead of throwing.
            Assert.Null(DrukProgramMechanizmy.ParseJson<Odpowiedz>("<html>Internal Server Error</html>"));
        }

        [Fact]
        public void CommandRunsProgramAndWaitsForItsEnd()
        {
            string target = Path.Combine(folder, "out.txt");

            // The file is written only after sleep 1, so it exists only if ExecuteCommand waits
            // for the process to end.
            var status = DrukProgramMechanizmy.ExecuteCommand("/bin/sh", "-c \"sleep 1; echo gotowe > '" + target + "'\"");

            Assert.True(status.Success);
            Assert.Equal("gotowe", File.ReadAllText(target).Trim());

            // A missing program fails with a message that starts with the generation error and
            // names the file.
            status = DrukProgramMechanizmy.ExecuteCommand(Path.Combine(folder, "brak.exe"), "-x");
            Assert.False(status.Success);
            Assert.StartsWith(WzoryDrukowMechanizmy.Teksty.Bledy.BladWykonaniaOperacjiGenerowaniaDeklaracji, status.Message);
            Assert.Contains("brak.exe", status.Message);
        }

        [Fact]
        public void FolderContentListedAndSizedWithSubfolders()
        {
            Directory.CreateDirectory(Path.Combine(folder, "a", "b"));
            File.WriteAllBytes(Path.Combine(folder, "x.bin"), new byte[1024]);
            File.WriteAllBytes(Path.Combine(folder, "a", "b", "y.bin"), new byte[512]);

            string[] files = DrukProgramMechanizmy.GetFilesList(folder);

            // The listing recurses: x.bin and a/b/y.bin.
            Assert.Equal(2, files.Length);
            // The two directories are a and a/b.
            Assert.Equal(2, DrukProgramMechanizmy.GetDirectoriesList(folder).Length);
            // A missing folder gives null, not an empty array.
            Assert.Null(DrukProgramMechanizmy.GetFilesList(Path.Combine(folder, "brak")));

            var culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the decimal separator as a point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 1024 + 512 = 1536 B, shown as 1.5 KB.
                Assert.Equal("1.5 KB", DrukProgramMechanizmy.ConvertFileSizeFromBytes(DrukProgramMechanizmy.GetFilesSize(files)));
                Assert.Equal("512 B", DrukProgramMechanizmy.ConvertFileSizeFromBytes(512));
                // Zero bytes give an empty string.
                Assert.Equal(string.Empty, DrukProgramMechanizmy.ConvertFileSizeFromBytes(0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FileNameCleanedOfForbiddenCharacters()
        {
            // Each of / : ? is replaced by the given string. Without one they are removed, and the
            // hyphen is kept.
            Assert.Equal("VAT-7_2024_01_", DrukProgramMechanizmy.RemoveSpecialCharacters("VAT-7/2024:01?", "_"));
            Assert.Equal("VAT-7202401", DrukProgramMechanizmy.RemoveSpecialCharacters("VAT-7/2024:01?"));
        }

        [Fact]
        public void DayWordingForLicenceEnd()
        {
            // 1 takes Dzien, while 0 and 5 take Dni.
            Assert.Equal(WzoryDrukowMechanizmy.Teksty.Inne.Dzien, DrukProgramMechanizmy.LiczbaDniOdmiana(1));
            Assert.Equal(WzoryDrukowMechanizmy.Teksty.Inne.Dni, DrukProgramMechanizmy.LiczbaDniOdmiana(0));
            Assert.Equal(WzoryDrukowMechanizmy.Teksty.Inne.Dni, DrukProgramMechanizmy.LiczbaDniOdmiana(5));
            // This guard stops the checks above from passing if both texts were equal.
            Assert.NotEqual(WzoryDrukowMechanizmy.Teksty.Inne.Dni, WzoryDrukowMechanizmy.Teksty.Inne.Dzien);
            // The activation warning uses the same wording, preceded by the number.
            Assert.Contains(" 5 " + WzoryDrukowMechanizmy.Teksty.Inne.Dni, Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaAktywacjaZblizajacySieKoniec(5));
        }

        [Fact]
        public void FieldFilledBySummationToolOnlyWithPartialResults()
        {
            var wynik = new SumatorResult();
            // An empty result and null both give false. Only a partial result makes it true.
            Assert.False(WzoryDrukowMechanizmy.Mechanizmy.JestNordazoSumator(wynik));
            Assert.False(WzoryDrukowMechanizmy.Mechanizmy.JestNordazoSumator(null));

            wynik.PartialSumatorResults.Add(new PartialSumatorResult { Description = "czynsz", Value = 10m });
            Assert.True(WzoryDrukowMechanizmy.Mechanizmy.JestNordazoSumator(wynik));
        }

        [Fact]
        public void CertificateSignedWithSha1Detected()
        {
            string folderTestow = Path.GetDirectoryName(SourcePath());

            Assert.True(DrukProgramMechanizmy.CertificateIsSha1(new X509Certificate2(Path.Combine(folderTestow, "sha1.cer"))));
            Assert.False(DrukProgramMechanizmy.CertificateIsSha1(new X509Certificate2(Path.Combine(folderTestow, "..", "XmlTools", "signer.pfx"), (string)null)));
            // null gives false, not an exception.
            Assert.False(DrukProgramMechanizmy.CertificateIsSha1(null));
        }

        private static string SourcePath([CallerFilePath] string sourcePath = "") => sourcePath;

        [Fact]
        public void ZoomFitsPageToNinetyPercentOfWidthButNeverBelowOne()
        {
            // 90% of 1000 is 900, and 900 / 600 = 1.5.
            Assert.Equal(1.5, StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(1000, 0, 600));
            // A nonzero second argument is returned as it is.
            Assert.Equal(2.0, StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(1000, 2.0, 600));
            // 900 × 0.5 / 600 = 0.75 is raised to 1.
            Assert.Equal(1.0, StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(500, 0, 600));
            // A NaN width also gives 1.
            Assert.Equal(1.0, StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(1000, 0, double.NaN));
        }
    }
}
