using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using IxraVo.JPK.Classes;
using IxraVo.JPK.Enums;
using IxraVo.Klasy;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    /// <summary>
    /// Shares the IxraVo settings collection, so the address changes here cannot overlap other
    /// tests.
    /// </summary>
    [Collection("IxraVo.Properties.Settings")]
    public class JpkEncryptionTests
    {
        [Fact]
        public void GatewayAddressChoosesTheTestOrProductionKeyOnlyOnAnExactMatch()
        {
            // Select runs lazily inside ToArray, so each address is written just before
            // GetServerType reads it.
            var typy = new[] { Ustawienia.SerwerTestowyJPK, Ustawienia.SerwerProdukcyjnyJPK, Ustawienia.SerwerProdukcyjnyJPK + "/" }.Select(adres =>
            {
                IxraVo.Properties.Settings.Default["IxraVo_JPK_GateService"] = adres;
                return AdresProxyJPK.GetServerType();
            });

            // The address with a trailing slash is UNKNOWN, so only an exact match picks a key.
            Assert.Equal(new[] { ServerType.TEST, ServerType.PRODUCTION, ServerType.UNKNOWN }, typy.ToArray());
        }

        [Fact]
        public void JpkFileIsPackedAndEncrypted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ixravo-jpk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string jpk = Path.Combine(folder, "JPK_VAT.xml");
                File.WriteAllText(jpk, "<JPK xmlns=\"http://jpk.mf.gov.pl/wzor/2022/02/17/02171/\"><Naglowek/></JPK>");
                string zip = Path.Combine(folder, "JPK_VAT.zip");

                Compress.CompressFile(jpk, zip);
                var szyfrowanie = new Encryption();
                byte[] zaszyfrowany = szyfrowanie.EncryptAes(File.ReadAllBytes(zip));
                byte[] odszyfrowany;
                // These are RijndaelManaged's defaults, CBC with PKCS7. The round trip passes only
                // if EncryptAes uses the same mode and padding.
                using (var aes = new RijndaelManaged { Key = szyfrowanie.Aes.Key, IV = szyfrowanie.Aes.IV })
                using (var dekoder = aes.CreateDecryptor())
                    odszyfrowany = dekoder.TransformFinalBlock(zaszyfrowany, 0, zaszyfrowany.Length);
                using (var archiwum = Ionic.Zip.ZipFile.Read(new MemoryStream(odszyfrowany)))
                using (var tresc = new MemoryStream())
                {
                    // The archive must hold exactly one entry, the JPK under its own file name.
                    Assert.Single(archiwum.Entries);
                    archiwum["JPK_VAT.xml"].Extract(tresc);
                    Assert.Equal(File.ReadAllBytes(jpk), tresc.ToArray());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
