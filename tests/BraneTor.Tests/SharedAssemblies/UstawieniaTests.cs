using System;
using System.IO;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.SharedAssemblies
{
    /// <summary>
    /// The "Ustawienia" collection keeps other tests that change the static settings folder from
    /// running at the same time.
    /// </summary>
    [Collection("Ustawienia")]
    public class UstawieniaTests
    {
        [Fact]
        public void UserFilesFollowTheRedirectedSettingsFolder()
        {
            var poprzedni = Ustawienia.KatalogUstawieniaUzytkownika;
            var katalog = Path.Combine(Path.GetTempPath(), "UstawieniaTests_" + Guid.NewGuid().ToString("N"));
            try
            {
                Ustawienia.KatalogUstawieniaUzytkownika = katalog;

                Assert.Equal(katalog, Path.GetDirectoryName(Ustawienia.SciezkaKonfiguracjaUzytkownika));
                Assert.Equal(Path.Combine(katalog, Ustawienia.PlikBazaKontrahenciNazwa), Ustawienia.PlikBazaKontrahenciPelnaSciezka);
            }
            finally
            {
                // The static folder is restored in finally, so a failed assertion cannot leave
                // later tests pointed at the temp folder.
                Ustawienia.KatalogUstawieniaUzytkownika = poprzedni;
            }
        }
    }
}
