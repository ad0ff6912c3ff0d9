using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Texts;
using Xunit;

namespace BraneTor.Tests.InternetConnection
{
    public class FileDownloaderTests
    {
        /// <summary>
        /// Non-ASCII text shows that the bytes come back unchanged.
        /// </summary>
        private static readonly byte[] Dokument = Encoding.UTF8.GetBytes("<Deklaracja>zawartość</Deklaracja>");

        private static LocalHttpServer Serwer()
        {
            return new LocalHttpServer(new Dictionary<string, byte[]>
            {
                ["/"] = Encoding.UTF8.GetBytes("ok"),
                ["/druk.xml"] = Dokument,
                ["/pusty.xml"] = new byte[0],
            });
        }

        [Fact]
        public async Task DownloadsDocumentIntoNewFile()
        {
            using (var serwer = Serwer())
            {
                // The download goes into a new file whose path is returned in the status, and the
                // test deletes it afterwards.
                var status = await new FileDownloader().DownloadDocumentAsync(serwer.Address + "druk.xml", serwer.Address);

                Assert.True(status.Success, status.Message);
                Assert.Equal(Dokument, File.ReadAllBytes(status.FilePath));
                File.Delete(status.FilePath);
            }
        }

        [Fact]
        public async Task MissingOrEmptyDocumentIsReportedAsFailure()
        {
            using (var serwer = Serwer())
            {
                // A 404 and a zero-length body both count as failures, and neither leaves a file
                // path.
                var brak = await new FileDownloader().DownloadDocumentAsync(serwer.Address + "brak.xml", serwer.Address);
                var pusty = await new FileDownloader().DownloadDocumentAsync(serwer.Address + "pusty.xml", serwer.Address);

                Assert.False(brak.Success);
                // A missing file's message only starts with the general text, so detail may
                // follow. An empty body gets exactly its own text.
                Assert.StartsWith(InternetConnectionTexts.ErrorDownloadingFileGeneral, brak.Message);
                Assert.Equal(string.Empty, brak.FilePath);
                Assert.False(pusty.Success);
                Assert.Equal(InternetConnectionTexts.ErrorDownloadingFileEmptyFile, pusty.Message);
                Assert.Equal(string.Empty, pusty.FilePath);
            }
        }
    }
}
