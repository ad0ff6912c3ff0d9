using System;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Helpers;
using BraneTor.Tests.Database;
using IxraVo.Klasy;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    // The e-declarations window (009 OknoModulEDeklaracje) is WPF: its archive buttons (btnArchiwizuj_Click,
    // btnPrzywrocZArchiwum_Click → UstawArchiwalny) set the chosen document's Archiwalny, save it through 001's
    // DokumentZarzadzanie.DokumentEdycja and refill the list through its grid view model under the archive filter
    // (the DocumentArchiveStatus the window's filter lists); this test makes those calls in that order.
    public class DocumentArchiveTests : DatabaseTestBase
    {
        [Fact]
        public void ArchivedDocumentIsSavedAndListedUnderTheArchiveFilterAndRestoredOutOfIt()
        {
            var dokument = new Dokument { Uid = "archiwum", DeklaracjaNazwa = "PIT-11", DataUtworzenia = DateTime.Now };
            Assert.True(DokumentZarzadzanie.DokumentNowy(dokument) > 0);
            var lista = new DataGridViewModel();
            lista.SetYearFilter(new CreationDateFilterItem { Date = DateTime.Now, CompareYear = true });

            dokument.Archiwalny = true;
            Assert.True(DokumentZarzadzanie.DokumentEdycja(dokument));
            Assert.True(Wczytaj(dokument.Uid).Archiwalny);
            Assert.Equal(new[] { "archiwum" }, Lista(lista, DocumentArchiveStatus.IN_ARCHIVE));
            Assert.Empty(Lista(lista, DocumentArchiveStatus.NOT_IN_ARCHIVE));

            dokument.Archiwalny = false;
            Assert.True(DokumentZarzadzanie.DokumentEdycja(dokument));
            Assert.False(Wczytaj(dokument.Uid).Archiwalny);
            Assert.Empty(Lista(lista, DocumentArchiveStatus.IN_ARCHIVE));
            Assert.Equal(new[] { "archiwum" }, Lista(lista, DocumentArchiveStatus.NOT_IN_ARCHIVE));
        }

        private static string[] Lista(DataGridViewModel lista, DocumentArchiveStatus filtr)
        {
            lista.SetArchiveFilter((int)filtr);
            lista.StartReset();
            lista.RefreshDokuments();
            return lista.DokumentyKolekcja.Select(d => d.Uid).ToArray();
        }

        private static Dokument Wczytaj(string uid)
        {
            using (ISession sesja = NHibernateSessionManager.Instance.GetSession())
                return Dokument.GetByDocumentUid(uid, sesja);
        }
    }
}
