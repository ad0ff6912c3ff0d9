using System.IO;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTor.Tests.Database;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.MainWindow
{
    /// <summary>
    /// The main window converts the contractors' dictionaries only when the database holds the three new dictionaries,
    /// and backs the database up first (SaveFileBeforeOperation) into a copy the contractor menu can restore.
    /// </summary>
    public class DictionaryConversionBackupTests : DatabaseTestBase
    {
        [Fact]
        public void NewDictionaryIsFoundByItsKindAndTheDatabaseIsBackedUpIntoARestorableCopy()
        {
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // The dictionary is absent before the save, so the later true can only come from
                // the row committed here.
                Assert.False(SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaZakupu));
                using (var transaction = session.BeginTransaction())
                {
                    session.Save(new Slownik { IdSerwis = 26, Name = "Kategorie zakupu", Type = RodzajSlownika.KategoriaZakupu.ToString() });
                    transaction.Commit();
                }
                Assert.True(SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaZakupu));
                // The lookup goes by kind: a saved KategoriaZakupu row must not make Usluga count
                // as present.
                Assert.False(SlownikHelper.DictionaryExist(session, RodzajSlownika.Usluga));
            }

            // The backup runs after the session's using block has closed it, with the new row
            // already committed.
            var status = BraneTor.SaveFileBeforeOperation.Instance.DatabaseBackup();

            Assert.True(status.Success, status.Message + status.Details);
            string kopia = Path.Combine(Folder, UstawieniaProgram.KopiaBazyKontrahentowNazwa);
            string odtworzona = Path.Combine(Folder, "odtworzona");
            Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(kopia, odtworzona).Success);
            // Single throws unless the archive unpacks to exactly one file, and that file must be
            // as long as the live database file.
            Assert.Equal(new FileInfo(Ustawienia.PlikBazaKontrahenciPelnaSciezka).Length,
                new FileInfo(Directory.GetFiles(odtworzona, "*", SearchOption.AllDirectories).Single()).Length);
        }
    }
}
