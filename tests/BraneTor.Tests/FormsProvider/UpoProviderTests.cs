using System;
using System.IO;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using Nordazo.InternetConnection;
using Xunit;

namespace BraneTor.Tests.FormsProvider
{
    public class UpoProviderTests
    {
        [Fact]
        public void AReceiptIsReadFromTheUpoXml()
        {
            // A unique folder for each run. The finally block removes it even when an assertion
            // fails.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string upoXml = Path.Combine(folder, "upo.xml");
            File.WriteAllText(upoXml,
                "<Potwierdzenie><KodFormularza>VAT-7</KodFormularza><WersjaSchemy kodSystemowy=\"VAT-7 (21)\">1-0E</WersjaSchemy>" +
                "<DataWplywu>2026-02-25T10:15:00</DataWplywu><KodUS>1471</KodUS><DataWygenerowaniaDokumentu>2026-02-25</DataWygenerowaniaDokumentu></Potwierdzenie>");
            try
            {
                IUpoProvider provider = new Upo7Provider(folder, new FormsManager(new FileDownloader(), null), new FileDownloader());

                var upo = provider.UrzedowePotwierdzenieOdbioru(upoXml, null);

                Assert.Equal("VAT-7", upo.KodFormularza);
                // For version 7, wersjaSchemy comes from the kodSystemowy attribute, not from the
                // element text "1-0E".
                Assert.Equal("VAT-7 (21)", upo.wersjaSchemy);
                Assert.Equal(new DateTime(2026, 2, 25, 10, 15, 0), upo.DataWplyniecia);
                Assert.Equal("1471", upo.KodUrzedu);
                // The generation date is kept as text, exactly as written in the file.
                Assert.Equal("2026-02-25", upo.DataWygenerowaniaDokumentuTekst);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
