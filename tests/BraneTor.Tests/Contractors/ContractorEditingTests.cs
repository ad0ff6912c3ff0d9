using System;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Validation.Rules;
using BraneTor.Tests.Database;
using NHibernate;
using Xunit;

namespace BraneTor.Tests.Contractors
{
    /// <summary>
    /// The contractor list and editor (OknoBazaKontrahentow, OknoKontrahent, OknoKontrahentRelacja) as their code
    /// drives the database: the list's search over WyszukiwanieFraza, the editor's load in its own session, its
    /// save with the version check, and a relation made in the relation window.
    /// </summary>
    public class ContractorEditingTests : DatabaseTestBase
    {
        public ContractorEditingTests()
        {
            // As the list window does on load, before the editor opens.
            NHibernateSessionManager.Instance.Initialize();
        }

        private static Kontrahent Wczytaj(int id)
        {
            using (var session = NHibernateSessionManager.Instance.OpenSession())
                return Kontrahent.Dane(id, session);
        }

        private static void Zapisz(Kontrahent kontrahent)
        {
            Assert.Empty(SessionHelper.Validate(kontrahent));
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.SaveOrUpdate(kontrahent);
                transaction.Commit();
            }
        }

        [Fact]
        public void ContractorIsAddedFoundEditedAndAStaleCopyIsRefusedByTheVersionCheck()
        {
            Zapisz(new Kontrahent { Nazwa = "Przedsiębiorstwo Usługowe Alfa", Nip = "5260181596" });
            Zapisz(new Kontrahent { Nazwa = "Beta", Miejscowosc = "Alfa Wola" });
            Zapisz(new Kontrahent { Nazwa = "Gamma" });

            int id;
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var znalezieni = Kontrahent.Lista(session).Where(x => x.WyszukiwanieFraza.IndexOf("ALFA", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                Assert.Equal(new[] { "Beta", "Przedsiębiorstwo Usługowe Alfa" }, znalezieni.Select(x => x.Nazwa).ToArray());
                id = znalezieni[1].Id;
            }

            var edytowany = Wczytaj(id);
            var nieaktualny = Wczytaj(id);
            edytowany.Pesel = "02270803624";
            var pesel = new PeselWrapper(edytowany.Pesel);
            Assert.True(pesel.Success);
            Assert.False(KontrahentRules.PeselJuzJest(edytowany));
            edytowany.Plec = pesel.Plec;
            edytowany.DzienUrodzenia = pesel.DzienUrodzenia;
            edytowany.MiesiacUrodzenia = pesel.MiesiacUrodzenia;
            edytowany.RokUrodzenia = pesel.RokUrodzenia;
            Zapisz(edytowany);
            var zapisany = Wczytaj(id);
            Assert.Equal(new object[] { Plec.KOBIETA, 8, 7, 2002 }, new object[] { zapisany.Plec, zapisany.DzienUrodzenia, zapisany.MiesiacUrodzenia, zapisany.RokUrodzenia });
            Assert.False(new PeselWrapper("02270803627").Success);

            nieaktualny.Nazwa = "Alfa z nieaktualnej kopii";
            Assert.Throws<StaleObjectStateException>(() => Zapisz(nieaktualny));
            Assert.Equal("Przedsiębiorstwo Usługowe Alfa", Wczytaj(id).Nazwa);

            // Asked about the conflict, the user keeps his changes: the copy takes the stored version and is saved.
            nieaktualny.Version = Wczytaj(id).Version;
            Zapisz(nieaktualny);
            Assert.Equal("Alfa z nieaktualnej kopii", Wczytaj(id).Nazwa);
        }

        [Fact]
        public void RelationMadeInTheRelationWindowIsSeenFromTheOtherSideAndDeletedByFlag()
        {
            var firma = new Kontrahent { Nazwa = "Spółka Matka" };
            var zalezna = new Kontrahent { Nazwa = "Spółka Córka" };
            Zapisz(firma);
            Zapisz(zalezna);

            var edytowany = Wczytaj(firma.Id);
            var okno = new KontrahentRelacjaTmp { Kontrahent1 = edytowany, Relacja = RelacjeMiedzyKontrahentami.SPOLKA_DOMINUJACA };
            Assert.Equal(new[] { BazaKontrahentowProject.Teksty.Bledy.KontrahentRelacja.WskazKontrahent2 }, SessionHelper.Validate(okno).Select(x => x.Message));
            okno.Kontrahent2 = Wczytaj(zalezna.Id);
            Assert.Empty(SessionHelper.Validate(okno));
            edytowany.KontrahentRelacjaKontrahent1.Add(new KontrahentRelacja { Kontrahent1 = okno.Kontrahent1, Kontrahent2 = okno.Kontrahent2, Relacja = okno.Relacja });
            Zapisz(edytowany);

            var relacja = Wczytaj(zalezna.Id).KolekcjaRelacjiExtended.Single();
            Assert.Equal("Spółka Matka", relacja.Kontrahent.Nazwa);
            Assert.Equal(KierunkiRelacjiMiedzyKontrahentami.KONTRAHENT2_KONTRAHENT1, relacja.Kierunek);

            edytowany = Wczytaj(firma.Id);
            edytowany.KolekcjaRelacjiExtended.Single().RelacjaPodstawowa.IsDeleted = true;
            Zapisz(edytowany);
            Assert.True(Wczytaj(zalezna.Id).KolekcjaRelacjiExtended.Single().IsDeleted);
        }
    }
}
