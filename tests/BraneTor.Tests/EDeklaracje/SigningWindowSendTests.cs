using System;
using System.IO;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using BraneTor.Helpers;
using BraneTor.Tests.Database;
using DostawcaDrukowProject.Helpers;
using EDeklaracjeGateStub;
using IxraVo.Klasy;
using KonfiguracjaUzytkownikaProjekt;
using NHibernate;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    // The signing window (009 OknoPodpis) is WPF: these tests call, in the window's order, the classes its signing
    // step (btnPodpisz_Click) and its send step (WyslijEDokumentStep2) call, against the gateway stand-in and the
    // file database. The UPO's PDF is made from the package's UPO form (Eksport, OtwartyDruk), which does not load
    // under Mono.
    public class SigningWindowSendTests : DatabaseTestBase
    {
        private const string Deklaracja =
            "<Deklaracja xmlns=\"http://crd.gov.pl/wzor/2023/01/01/1/\"><Naglowek><KodFormularza kodSystemowy=\"PIT-11 (29)\">PIT-11</KodFormularza></Naglowek><Podmiot1><NIP>5260250274</NIP></Podmiot1></Deklaracja>";

        private readonly UstawieniaEDeklaracje ustawienia;

        public SigningWindowSendTests()
        {
            // Every declaration file below is placed under the base class's Folder, and
            // GetDeclarationsPath hands out this folder for every path the tests build.
            ustawienia = new UstawieniaEDeklaracje { DeclarationsPath = Path.Combine(Folder, "Deklaracje") };
        }

        [Fact]
        public void SignedDeclarationIsSentItsUpoReadByItsVersionAndKeptWithTheDocumentAndARefusedOneKeepsTheGatewaysCode()
        {
            using (var bramka = new EDeklaracjeGate())
            {
                IxraVo.Properties.Settings.Default["IxraVo_eDedklaracjeWebService_GateService"] = bramka.Address;
                Dokument podpisany = Nowy("podpisany", EDeklaracjeGateTests.Podpisz(Deklaracja));
                // Signing first and then changing the NIP leaves a signature over other content,
                // so the gateway must refuse the document with 403 and its own description.
                string zmieniony = System.Text.Encoding.UTF8.GetString(EDeklaracjeGateTests.Podpisz(Deklaracja)).Replace("<NIP>5260250274", "<NIP>1111111111");
                Dokument zlyPodpis = Nowy("zly", System.Text.Encoding.UTF8.GetBytes(zmieniony));

                // Each send stores its own result in the database, so the two documents are read
                // back afresh rather than taken from these objects.
                Wyslij(podpisany);
                Wyslij(zlyPodpis);

                Dokument zapisany = Wczytaj(podpisany.Uid);
                Assert.Equal(Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu, zapisany.KodStatusu);
                Assert.False(string.IsNullOrEmpty(zapisany.NrReferencyjny));
                // Only the day is compared, because DataWyslania is the receipt time taken from
                // the UPO, not the local clock.
                Assert.Equal(DateTime.Today, zapisany.DataWyslania.Value.Date);
                Dokument odrzucony = Wczytaj(zlyPodpis.Uid);
                // The send itself still answers 102 (Wyslij asserts it), so the refusal appears
                // only in the UPO answer, whose code and text are kept.
                Assert.Equal(403, odrzucony.KodStatusu);
                Assert.Equal("Dokument z niepoprawnym podpisem", odrzucony.StatusPrzetworzenia);
            }
        }

        // btnPodpisz_Click's authorising data: the data file as Podpis writes it (its own writer parses the birth date
        // with a culture Mono does not have), joined to the declaration by Podpis and sent unsigned.
        [Fact]
        public void DeclarationJoinedWithItsAuthorisingDataIsSentUnsignedAndAccepted()
        {
            using (var bramka = new EDeklaracjeGate())
            {
                IxraVo.Properties.Settings.Default["IxraVo_eDedklaracjeWebService_GateService"] = bramka.Address;
                var dokument = Nowy("autoryzowany", System.Text.Encoding.UTF8.GetBytes(Deklaracja));
                string katalog = ustawienia.GetDeclarationsPath();
                // The authorising data and the joined file sit in the document's own folder beside
                // the declaration, named by prefix plus Uid.
                string dane = Narzedzia.TworzSciezke(katalog, dokument.Uid, Ustawienia.PrefiksXmlDaneAutoryzujace + dokument.Uid + ".xml");
                string podpisany = Narzedzia.TworzSciezke(katalog, dokument.Uid, Ustawienia.PrefiksXmlPodpisanyDaneAutoryzujace + dokument.Uid + ".xml");
                new IxraVo.DaneAutoryzujace { ItemElementName = IxraVo.ItemChoiceType.NIP, Item = "5260250274", ImiePierwsze = "Jan",
                    Nazwisko = "Kowalski", DataUrodzenia = new DateTime(1980, 2, 1), Kwota = 1500m }.SaveToFile(dane);

                // The declaration is joined from the unsigned file (PrefiksXml), and the joined
                // file is what gets sent.
                bool podpisano = new Podpis().TworzPodpisDaneAutoryzujace(
                    Narzedzia.TworzSciezke(katalog, dokument.Uid, Ustawienia.PrefiksXml + dokument.Uid + ".xml"), dane, podpisany);
                var wyslano = EDeklaracjeWebService.ServiceUnsignDocumentSend(dokument, podpisany);
                // The UPO is requested by reference number, so it has to be copied onto the
                // document first.
                dokument.NrReferencyjny = wyslano.refId;
                var upo = EDeklaracjeWebService.ServiceGetUPO(dokument);

                Assert.True(podpisano);
                Assert.Equal(102, wyslano.status);
                Assert.Equal(200, upo.status);
            }
        }

        [Fact]
        public void UpoFactoryGivesTheProviderOfTheUposVersion()
        {
            var fabryka = new UpoFactory();

            Assert.IsType<Upo6Provider>(fabryka.CreateUpoProvider(UpoType.UPO_V6, null));
            Assert.IsType<Upo7Provider>(fabryka.CreateUpoProvider(UpoType.UPO_V7, null));
            Assert.IsType<UpoFinancialStatementProvider>(fabryka.CreateUpoProvider(UpoType.UPO_FINANCIAL_STATEMENT, null));
            // A UPO type the factory does not handle gives null rather than an exception.
            Assert.Null(fabryka.CreateUpoProvider((UpoType)9, null));
        }

        private Dokument Nowy(string uid, byte[] xml)
        {
            // UPO_V6 decides which provider Wyslij uses to read the returned UPO.
            var dokument = new Dokument { Uid = uid, DeklaracjaNazwa = "PIT-11", IdentyfikatorPodatnika = "5260250274", DataUtworzenia = DateTime.Now,
                TypPodpisu = (int)SignType.PODPIS_CERTYFIKATEM_KWALIFIKOWANYM, TypDokumentuUpoEnum = UpoType.UPO_V6 };
            // The record must exist before Wyslij edits it, and a positive result is taken to mean
            // the insert succeeded.
            Assert.True(DokumentZarzadzanie.DokumentNowy(dokument) > 0);
            string katalog = ustawienia.GetDeclarationsPath();
            File.WriteAllBytes(Narzedzia.TworzSciezke(katalog, uid, Ustawienia.PrefiksXml + uid + ".xml"), xml);
            // The same bytes go to the plain path and the signed path, so the "signed" file is
            // exactly what the test passed in.
            File.WriteAllBytes(Narzedzia.TworzSciezke(katalog, uid, Ustawienia.PrefiksXmlPodpisany + uid + ".xml"), xml);
            return dokument;
        }

        // WyslijEDokumentStep2 for a signed document: the send, the stored reference number, the UPO request, the UPO
        // file read by the provider of the document's UPO version, the code and receipt date kept with the document.
        private void Wyslij(Dokument dokument)
        {
            string katalog = ustawienia.GetDeclarationsPath();
            string zalacznik;
            using (ISession sesja = NHibernateSessionManager.Instance.GetSession())
                zalacznik = Dokument.GetFilePathToSendToDeclarationsService(dokument, katalog, sesja);
            SendDocumentResponse wyslano = EDeklaracjeWebService.ServiceSignDocumentSend(dokument, zalacznik,
                Narzedzia.TworzSciezke(katalog, dokument.Uid, Ustawienia.PrefiksXmlPodpisany + dokument.Uid + ".xml"));
            Assert.Equal(102, wyslano.Status);
            dokument.NrReferencyjny = wyslano.RefId;
            dokument.KodStatusu = wyslano.Status;
            // The reference number and 102 are saved before the UPO is requested, so a document
            // whose UPO step fails is still recorded as sent.
            Assert.True(DokumentZarzadzanie.DokumentEdycja(dokument));

            var odpowiedz = EDeklaracjeWebService.ServiceGetUPO(dokument);
            dokument.KodStatusu = odpowiedz.status;
            dokument.StatusPrzetworzenia = odpowiedz.statusOpis;
            // A refused document gets no UPO, so only its code and description are stored and
            // DataWyslania stays unset.
            if (odpowiedz.upo != null)
            {
                string sciezkaUpo = Narzedzia.TworzSciezke(katalog, dokument.Uid, Ustawienia.PrefiksUpo + dokument.Uid + ".xml");
                Assert.True(Narzedzia.ZapiszPlikXml(odpowiedz.upo, sciezkaUpo));
                var upo = new UpoFactory().CreateUpoProvider(dokument.TypDokumentuUpoEnum, null)
                    .UrzedowePotwierdzenieOdbioru(sciezkaUpo, NHibernateSessionManager.Instance);
                // A matching reference number shows that the provider for the document's UPO
                // version read the file correctly.
                Assert.Equal(dokument.NrReferencyjny, upo.NumerReferencyjny);
                dokument.DataWyslania = upo.DataWplyniecia;
            }
            Assert.True(DokumentZarzadzanie.DokumentEdycja(dokument));
        }

        private static Dokument Wczytaj(string uid)
        {
            using (ISession sesja = NHibernateSessionManager.Instance.GetSession())
                return Dokument.GetByDocumentUid(uid, sesja);
        }
    }
}
