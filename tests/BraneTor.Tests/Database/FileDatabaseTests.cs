using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.DAL;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using BazaKontrahentowProject.Validation;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Xunit;

namespace BraneTor.Tests.Database
{
    public class FileDatabaseTests : DatabaseTestBase
    {
        [Fact]
        public void ContractorWithContactIsSavedAndReadBack()
        {
            // The NIP is saved with dashes, yet the lookup below by plain digits must still find
            // this contractor.
            var kontrahent = new Kontrahent { Nazwa = "Firma Testowa", Nip = "525-000-00-01", BankAccountNumber = "PL61109010140000071219812874" };
            kontrahent.Kontakty.Add(new Kontakt { Imie = "Jan", Nazwisko = "Nowak", Email = "jan@example.com" });

            var status = Kontrahent.SubjectSave(kontrahent);
            Assert.True(status.Success, status.Details);

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var zapisany = Kontrahent.Lista(session).Single();
                Assert.Equal("Firma Testowa", zapisany.Nazwa);
                // RowGuid and DataDodania are never set here, so saving has to fill them.
                Assert.False(string.IsNullOrEmpty(zapisany.RowGuid));
                Assert.NotEqual(default(DateTime), zapisany.DataDodania);
                var kontakt = zapisany.Kontakty.Single();
                Assert.Equal("jan@example.com", kontakt.Email);
                // Within one session the contact's back-reference is the very contractor instance
                // that was loaded.
                Assert.Same(zapisany, kontakt.Kontrahent);
            }
            int liczba;
            Assert.True(KontrahentHelper.CountAllSubjects(out liczba).Success);
            Assert.Equal(1, liczba);
            List<Kontrahent> znalezieni;
            Assert.True(Kontrahent.GetSubjectsWithNip("5250000001", out znalezieni).Success);
            Assert.Single(znalezieni);
        }

        [Fact]
        public void OpeningAnOlderFileDatabaseAddsTheMissingColumns()
        {
            // Opening a session once creates the file database. The factory is then closed so the
            // file can be altered, and the next session has to add the dropped column back.
            using (NHibernateSessionManager.Instance.GetSession()) { }
            NHibernateSessionManager.Instance.CloseSessionFactory();
            Assert.True(DatabaseHelper.ExecuteCommandSQLITE("ALTER TABLE Kontrahent DROP COLUMN BankName").Success);

            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Firma", BankName = "Bank" }).Success);
            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal("Bank", Kontrahent.Lista(session).Single().BankName);
        }

        [Fact]
        public void RelationsAndAccountStatusesAreSavedWithTheContractor()
        {
            var maz = new Kontrahent { Imie1 = "Adam", Nazwisko = "Kowalski" };
            var zona = new Kontrahent { Imie1 = "Ewa", Nazwisko = "Kowalska", Nip = "5250000001", BankAccountNumber = "PL61109010140000071219812874" };
            // The relation is added only on the husband's side. Read from the wife's side, it
            // comes back with direction KONTRAHENT2_KONTRAHENT1.
            maz.KontrahentRelacjaKontrahent1.Add(new KontrahentRelacja { Kontrahent1 = maz, Kontrahent2 = zona, Relacja = BazaKontrahentowProject.Enums.RelacjeMiedzyKontrahentami.MAŁŻONEK });
            zona.KontrahentStatusKonta = new KontrahentStatusKonta(zona) { StatusKontaPodatnikaVat = BazaKontrahentowProject.Enums.AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA };
            Assert.True(Kontrahent.SubjectSave(zona).Success);
            Assert.True(Kontrahent.SubjectSave(maz).Success);

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var relacja = Kontrahent.Dane(zona.Id, session).KolekcjaRelacjiExtended.Single();
                Assert.Equal("Adam Kowalski", relacja.Kontrahent.Imie1NazwiskoKontrahenta);
                Assert.Equal(BazaKontrahentowProject.Enums.KierunkiRelacjiMiedzyKontrahentami.KONTRAHENT2_KONTRAHENT1, relacja.Kierunek);
            }
            int liczba;
            // Only the wife has a positive account status. The husband, with no NIP and no
            // account, is the one whose account can't be checked.
            Assert.True(KontrahentHelper.CountSubjectsThatAccountStatusWasVerifiedPositive(out liczba).Success);
            Assert.Equal(1, liczba);
            Assert.True(KontrahentHelper.CountSubjectsThatCantHaveAccountChecked(out liczba).Success);
            Assert.Equal(1, liczba);
            List<Kontrahent> doSprawdzenia;
            // The list of contractors to check holds only the wife, the one with a NIP and an
            // account number.
            Assert.True(KontrahentHelper.GetSubjectList(out doSprawdzenia).Success);
            Assert.Equal("Ewa", doSprawdzenia.Single().Imie1);
        }

        [Fact]
        public void InvoiceAndJpkFaStatementAreAddedListedWithFilterAndDeleted()
        {
            var marcowa = new Faktura { NrFaktury = "FV/1/2024", DataWystawienia = new DateTime(2024, 3, 15), NazwaNabywcy = "Nabywca" };
            // Only the row's Faktura is set, yet the row has to come back in the invoice's
            // FakturaWiersze below.
            new FakturaWiersz { NazwaTowaruUslugi = "Usługa", IloscTowarow = 1, CenaJednostkowaNetto = 100 }.Faktura = marcowa;
            var styczniowa = new Faktura { NrFaktury = "FV/9/2023", DataWystawienia = new DateTime(2023, 1, 10) };
            Assert.True(FakturaHelper.FakturaNowa(marcowa));
            Assert.True(FakturaHelper.FakturaNowa(styczniowa));

            // A range over March 2024 leaves out the January 2023 invoice.
            var filtr = new FakturaFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = new DateTime(2024, 3, 1), DateEnd = new DateTime(2024, 3, 31) };
            Faktura wybrana;
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                wybrana = FakturaHelper.Lista(session, false, filtr).Single();
                Assert.Equal("FV/1/2024", wybrana.NrFaktury);
                Assert.Equal("Usługa", wybrana.FakturaWiersze.Single().NazwaTowaruUslugi);
            }

            var zestawienie = new ZestawienieJPKFA { KodFormularza = "JPK_FA", DataWytworzeniaJPK = DateTime.Now, DataOd = new DateTime(2024, 3, 1), DataDo = new DateTime(2024, 3, 31) };
            Assert.True(ZestawienieJPKFAHelper.ZestawienieNowe(zestawienie, new ObservableCollection<FakturaProxy> { new FakturaProxy(wybrana) }));
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // ROWNA_SIE with only DateStart set to today matches the statement created just
                // now.
                var filtrJpk = new ZestawienieJPKFAFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.ROWNA_SIE, DateStart = DateTime.Today };
                var zapisane = ZestawienieJPKFAHelper.Lista(session, filtrJpk).Single();
                Assert.Equal("FV/1/2024", zapisane.Faktury.Single().NrFaktury);
            }

            // Deleting one invoice leaves the other in place. CheckIfEntityExist then reports a
            // failure for the removed id.
            Assert.True(FakturaHelper.FakturaUsun(styczniowa));
            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal(new[] { "FV/1/2024" }, FakturaHelper.Lista(session, false, null).Select(x => x.NrFaktury).ToArray());
            Assert.False(FakturaHelper.CheckIfEntityExist(styczniowa.Id).Success);
        }

        [Fact]
        public void PkpirAndEwpRecordsAreSavedWithTheirJpkStatements()
        {
            var pkpir = new PKPiR { DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 1, 31), ImieNazwiskoFirma = "Firma" };
            new PKPiRWiersz { LP = "1", DataZdarzeniaGosp = new DateTime(2024, 1, 5), OpisZdarzeniaGospodarczego = "Sprzedaż", PrzychodSprzedaneTowaryUslugi = 100 }.PKPiR = pkpir;
            Assert.True(PKPiRHelper.PKPiRNowe(pkpir));
            var jpkPkpir = new JPK_PKPiR { KodFormularza = "JPK_PKPIR", DataWytworzeniaJPK = DateTime.Now, DataOd = pkpir.DataOd, DataDo = pkpir.DataDo };
            jpkPkpir.PKPiRLista.Add(pkpir);
            var status = JpkPkpirHelper.JPK_PKPiRNowe(jpkPkpir);
            Assert.True(status.Success, status.Details);

            var ewp = new EWP { DataOd = new DateTime(2024, 2, 1), DataDo = new DateTime(2024, 2, 29), ImieNazwiskoFirma = "Firma" };
            new EWPWiersz { LP = "1", DataWpisu = new DateTime(2024, 2, 3), KwotaPrzychodu17 = 250 }.EWP = ewp;
            Assert.True(EWPHelper.EWPNowe(ewp));
            var jpkEwp = new JPK_EWP { KodFormularza = "JPK_EWP", DataWytworzeniaJPK = DateTime.Now, DataOd = ewp.DataOd, DataDo = ewp.DataDo };
            jpkEwp.EWPLista.Add(ewp);
            status = JpkEwpHelper.JPK_EWPNowe(jpkEwp);
            Assert.True(status.Success, status.Details);

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var dzisiaj = new JPK_PKPiRFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.ROWNA_SIE, DateStart = DateTime.Today };
                var zapisanyJpk = JpkPkpirHelper.Lista(session, dzisiaj).Single();
                Assert.Equal("Sprzedaż", zapisanyJpk.PKPiRLista.Single().PKPiRWiersze.Single().OpisZdarzeniaGospodarczego);
                // A range of 1 to 10 February still finds the register that covers all of
                // February.
                var ewpFiltr = new EWPFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = new DateTime(2024, 2, 1), DateEnd = new DateTime(2024, 2, 10) };
                var zapisanaEwp = EWPHelper.Lista(session, ewpFiltr).Single();
                Assert.Equal(250m, zapisanaEwp.EWPWiersze.Single().KwotaPrzychodu17);
                Assert.Equal("JPK_EWP", zapisanaEwp.JPK_EWPLista.Single().KodFormularza);
            }
        }

        [Fact]
        public void UserPasswordIsCheckedRightAndWrong()
        {
            // The plain password goes into PasswordEncoded, and the credential checks below
            // compare against it.
            var user = new User { UserName = "anna", PasswordEncoded = "Tajne!123", EmailEncrypted = "anna@example.com" };
            Assert.True(UsersHelper.UserAdd(user).Success);

            User zapisany;
            Assert.True(UsersHelper.UserGetByName("anna", out zapisany).Success);
            Assert.Equal("anna@example.com", zapisany.EmailEncrypted);
            bool poprawne;
            Assert.True(UsersHelper.UserCheckCredentials(zapisany, "Tajne!123", out poprawne).Success);
            Assert.True(poprawne);
            // The check is case-sensitive: the same password with a lower-case first letter is
            // refused, while the status stays successful.
            Assert.True(UsersHelper.UserCheckCredentials(zapisany, "tajne!123", out poprawne).Success);
            Assert.False(poprawne);
        }

        [Fact]
        public void DeclarationDocumentIsFoundByUidWithItsFile()
        {
            var dokument = new Dokument { Uid = "uid-123", DeklaracjaNazwa = "VAT-7", DataUtworzenia = DateTime.Now };
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(new Dokument { Uid = "uid-999", DeklaracjaNazwa = "PIT-11", DataUtworzenia = DateTime.Now });
                session.Save(dokument);
                transaction.Commit();
            }
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // The file path to send is built as folder, then document Uid, then file name.
                Assert.True(Dokument.AddRelatedFileToTheDocument(dokument.Id, "deklaracja.xml", true, session).Success);
                var znaleziony = Dokument.GetByDocumentUid("uid-123", session);
                Assert.Equal("VAT-7", znaleziony.DeklaracjaNazwa);
                // The other document, saved first, must not be returned by the Uid lookup.
                Assert.Equal(System.IO.Path.Combine("folder", "uid-123", "deklaracja.xml"), Dokument.GetFilePathToSendToDeclarationsService(znaleziony, "folder", session));
            }
        }

        [Fact]
        public void DeclarationDocumentSendsItsFileMarkedForSendingLinkedLast()
        {
            var dokument = new Dokument { Uid = "uid-7", DeklaracjaNazwa = "VAT-7", DataUtworzenia = DateTime.Now };
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(dokument);
                transaction.Commit();
            }
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                Assert.True(Dokument.AddRelatedFileToTheDocument(dokument.Id, "pierwszy.zip", true, session).Success);
                Assert.True(Dokument.AddRelatedFileToTheDocument(dokument.Id, "drugi.zip", true, session).Success);
                Assert.True(Dokument.AddRelatedFileToTheDocument(dokument.Id, "podglad.pdf", false, session).Success);
                // Two files are marked for sending, and the one linked later wins. The PDF linked
                // last is not marked, so it is skipped.
                Assert.Equal(System.IO.Path.Combine("folder", "uid-7", "drugi.zip"), Dokument.GetFilePathToSendToDeclarationsService(dokument, "folder", session));
            }
        }

        [Fact]
        public void DictionaryValuesAreRead()
        {
            // The dictionary is looked up below by IdSerwis 6, not by its database Id.
            var slownik = new Slownik { IdSerwis = 6, Name = "Województwa" };
            slownik.Values.Add(new DictionaryValue { Key = "14", Value = "mazowieckie", Slownik = slownik });
            slownik.Values.Add(new DictionaryValue { Key = "12", Value = "malopolskie", Slownik = slownik });
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(slownik);
                transaction.Commit();
            }
            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal(2, Slownik.GetDictionary(session, 6).Values.Count);
            using (var repo = new DbRepositoriesFactory(NHibernateSessionManager.Instance).GetDictionaryValueRepo())
            {
                // The lookup by value ignores case: "Malopolskie" finds the stored "malopolskie".
                Assert.Equal("12", repo.GetDictionaryValueByValue(slownik.Id, "Malopolskie").Key);
                // An unknown key gives null, not an exception.
                Assert.Null(repo.GetDictionaryValueByKey(slownik.Id, "99"));
            }
        }

        [Fact]
        public void EntityBreakingARuleIsRefusedWithTheRuleMessage()
        {
            var kontrahent = new Kontrahent { Nazwa = "Firma" };
            // One empty contact makes the whole save fail, and the rule's message arrives in
            // Details.
            kontrahent.Kontakty.Add(new Kontakt());
            var status = Kontrahent.SubjectSave(kontrahent);
            Assert.False(status.Success);
            Assert.Contains(BazaKontrahentowProject.Teksty.Bledy.Kontakt.WypelnijPrzynajmniejJednoPole, status.Details);

            // 21 characters exceed the maximum length of the NIP, while the 10-digit NIP below
            // passes.
            var bledy = SessionHelper.Validate<Kontrahent>(new ValidationParameter("Nip", new string('1', 21)));
            Assert.Equal(new[] { string.Format(BazaKontrahentowProject.Teksty.Bledy.Wspolne.PrzekroczonaMaksymalnaDlugosc, "NIP") }, bledy);
            Assert.Empty(SessionHelper.Validate<Kontrahent>(new ValidationParameter("Nip", "5250000001")));
            // A relation of a contractor with itself is refused with the RozniKontrahenci message.
            Assert.Equal(new[] { BazaKontrahentowProject.Teksty.Bledy.KontrahentRelacja.RozniKontrahenci },
                SessionHelper.Validate(new KontrahentRelacjaTmp { Kontrahent1 = kontrahent, Kontrahent2 = kontrahent, Relacja = BazaKontrahentowProject.Enums.RelacjeMiedzyKontrahentami.WSPOLNIK }).Select(x => x.Message));
        }

        [Fact]
        public void DatabaseVersionIsComparedWithTheAssemblyVersion()
        {
            Version wersjaBiblioteki;
            Assert.True(new DatabaseVersionFromAssemblyGetter().GetVersion(out wersjaBiblioteki).Success);
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // The assembly's version is recorded in Settings, so the database getter must read
                // back the same version from the local file.
                session.Save(new Settings { DatabaseVersion = wersjaBiblioteki.ToString() });
                transaction.Commit();
            }
            var getter = new DatabaseVersionFromDatabaseGetter(KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych);
            Assert.True(getter.DatabaseIsInLocalFile());
            Assert.True(getter.DatabaseLocalFileExists());
            Version wersjaBazy;
            Assert.True(getter.GetVersion(out wersjaBazy).Success);
            Assert.Equal(wersjaBiblioteki, wersjaBazy);
        }
    }
}
