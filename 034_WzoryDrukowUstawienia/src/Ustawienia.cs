using System;
using System.IO;
using System.Windows.Media;
using WzoryDrukowUstawienia.Entities;
using WzoryDrukowUstawienia.Enums;

namespace WzoryDrukowUstawienia
{
    /// <summary>
    /// The settings shared by all parts of the program: folders, file names and extensions, prefixes of
    /// the e-declaration files, addresses of the outside services and fixed limits.
    /// Folders and addresses are settable, so that a test or a run can point them elsewhere
    /// (another folder, a stand-in service on 127.0.0.1).
    /// </summary>
    public static class Ustawienia
    {
        #region Katalogi i ścieżki

        /// <summary>
        /// The user-settings folder: the user configuration, the contractor database, the licence files.
        /// </summary>
        public static string KatalogUstawieniaUzytkownika { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BraneTor");

        /// <summary>
        /// The temporary folder of the program (BraneTor's App.OnStartup makes it); callers make their own subfolders in it.
        /// </summary>
        public static string SciezkaTymczasowa { get; set; } = Path.Combine(Path.GetTempPath(), "BraneTor");

        /// <summary>
        /// The default folder of the user's documents (e-declarations).
        /// </summary>
        public static string KatalogMojeDokumenty { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BraneTor");

        public static string PlikKonfiguracjaUzytkownikaNazwa = "KonfiguracjaUzytkownika.xml";

        public static string SciezkaKonfiguracjaUzytkownika => Path.Combine(KatalogUstawieniaUzytkownika, PlikKonfiguracjaUzytkownikaNazwa);

        public static string PlikBazaKontrahenciNazwa = "BazaKontrahentow.sqlite";

        public static string PlikBazaKontrahenciPelnaSciezka => Path.Combine(KatalogUstawieniaUzytkownika, PlikBazaKontrahenciNazwa);

        /// <summary>
        /// The folder of the downloaded flat files of the VAT white list.
        /// </summary>
        public static string KatalogPlikiPlaskie => Path.Combine(KatalogUstawieniaUzytkownika, "PlikiPlaskie");

        /// <summary>
        /// The log of the e-declaration sending.
        /// </summary>
        public static string SciezkPlikLog => Path.Combine(KatalogUstawieniaUzytkownika, "eDeklaracje.log");

        /// <summary>
        /// The folder of the HTML pages shown by the e-declaration windows, beside the program.
        /// </summary>
        public static string KatalogEDeklaracjeHtml { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eDeklaracjeHtml");

        public const string LicencjaKatalog = "Licencja";
        public const string CertificatesFolder = "Certyfikaty";
        public const string KatalogStrony = "Strony";
        public const string KatalogDeklaracje = "Deklaracje";
        public const string KatalogDeklaracjeGlowny = "Glowny";
        public const string KatalogDeklaracjeZalacznik = "Zalacznik";
        public const string PackageFormsSubdirectory = "Forms";

        #endregion

        #region Pliki pakietu i formularza

        public const string PackageConfigFile = "Package.xml";
        public const string PlikKonfiguracyjny = "Druk.xml";
        public const string PackageFilesDefaultFileName = "Plik";
        public const string AssemblyObliczenia = "Obliczenia.dll";
        public const string NazwaNamespace = "WzoryDrukowObliczenia";
        public const string NazwaKlasy = "Obliczenia";
        public const string NazwaDeklaracji = "Deklaracja";
        public const string NazwaAssemblyDeklaracji = "Deklaracja.dll";
        public const string DeklaracjaNamespace = "WzoryDrukowDeklaracje";
        public const string NazwaPlikuKlasy = "Deklaracja.cs";
        public const string NazwaPlikuSchematu = "Deklaracja.xsd";
        public const string NazwaPlikuStrongNameKeyDeklaracji = "Deklaracja.snk";
        public const string NazwaPlikuXmlDeklaracji = "Deklaracja.xml";
        public const string NazwaLinkuDeklaracji = "Deklaracja";
        public const string LinkDeklaracje = "Deklaracje";
        public const string NameOfEdeklaracjeArchiveWithExternalAttachments = "Zalaczniki.zip";
        public const string FileHelpSign = "PomocPodpis.pdf";
        public const string PublicProdKeyFromMF = "KluczPublicznyMF.pem";
        public const string PublicTestKeyFromMF = "KluczPublicznyMFTest.pem";
        public const string NazwaLicencjiWspolnej = "Licencja";
        public const string NazwaLicencjiKomercyjnej = "LicencjaKomercyjna";
        public const string NazwaLicencjiNiekomercyjnej = "LicencjaNiekomercyjna";
        public const string NazwaLicencjiZalacznik = "LicencjaZalacznik";

        /// <summary>
        /// The password of the form packages (031 Pakowanie writes it also as the packages' prefix).
        /// </summary>
        public const string KluczPakowania = "qrv89pt6b7m6p6b3r6j1g1p3";

        #endregion

        #region Rozszerzenia i opisy plików

        public const string DrukRozszerzenie = ".dzip";
        public const string DrukRozszerzenieOpis = "Druki Nordazo";
        public const string RozszerzeniePlikNordazo = ".dzip";
        public const string Sprawozdanie2017Rozszerzenie = ".sf2017";
        public const string Sprawozdanie2017RozszerzenieOpis = "Sprawozdanie finansowe 2017";
        public const string PlikXmlRozszerzenie = ".xml";
        public const string XmlExtension = ".xml";
        public const string PlikXmlRozszerzenieOpis = "XML";
        public const string PlikXadesRozszerzenie = ".xades";
        public const string PlikXadesRozszerzenieOpis = "XAdES";
        public const string SignedFileExtensionDescription = "Plik podpisany";
        public const string PlikPdfRozszerzenie = ".pdf";
        public const string PlikPdfRozszerzenieOpis = "PDF";
        public const string PlikUpoPdfRozszerzenie = "pdf";
        public const string RozszerzenieRtf = ".rtf";
        public const string SqlExtension = ".sql";

        /// <summary>
        /// {0}: the file name of the sent form.
        /// </summary>
        public const string NazwaPlikuWysylanegoDruku = "{0}";
        public const string PrzyrostekPlikuWysylanegoDruku = "_wyslany";

        #endregion

        #region Prefiksy plików e-deklaracji i JPK

        public const string PrefiksNordazo = "Nordazo_";
        public const string PrefiksPlikNordazo = "Nordazo_";
        public const string PrefiksPlikuDokumentu = "Xml_";
        public const string PrefiksUpo = "UPO_";
        public const string PrefiksPlikuUpo = "UPO_";
        public const string PrefiksXml = "Xml_";
        public const string PrefiksXmlPodpisany = "XmlPodpisany_";
        public const string PrefiksPodpisanyXml = "XmlPodpisany_";
        public const string PrefiksXmlPodpisKwalifikowany = "XmlPodpisKwalifikowany_";
        public const string PrefiksXmlDaneAutoryzujace = "XmlDaneAutoryzujace_";
        public const string PrefiksXmlPodpisanyDaneAutoryzujace = "XmlPodpisanyDaneAutoryzujace_";
        public const string PrefiksInitUpload = "InitUpload_";
        public const string PrefiksInitUploadJPK = "InitUploadJPK_";
        public const string PrefiksJpkDocumentToolsJPK = "JPK_";
        public const string PrefiksSeedJpk = "SeedJPK_";
        public const string PrefiksZnacznikiJPK = "ZnacznikiJPK_";
        public const string PrefiksZnacznikiWysylkiJPK = "ZnacznikiWysylkiJPK_";
        public const string PostfiksPlikuJPK = "_JPK";

        #endregion

        #region Adresy usług i strony

        public static string LinkBraneTor { get; set; } = "https://www.nordazo.pl";
        public static string LinkPomocTechniczna => LinkBraneTor + "/pomoc";
        public static string LinkPomocTechnicznaProfilZaufany => LinkPomocTechniczna + "/profil-zaufany";
        public static string LinkPomocTechnicznaDrukiTLS12 => LinkPomocTechniczna + "/tls12";
        public static string LinkProfilZaufany { get; set; } = "https://pz.gov.pl";

        /// <summary>
        /// The e-declaration UPO in PDF; {0}: the UPO's id or version.
        /// </summary>
        public static string AdresUpoPdf { get; set; } = "https://www.podatki.gov.pl/upo/{0}";
        public static string AdresUpoPdfJPK { get; set; } = "https://www.podatki.gov.pl/jpk/upo";
        public static string AdresMinisterstwoFinansow { get; set; } = "https://www.podatki.gov.pl";
        public static string AdresMinisterstwoFinansowJPK { get; set; } = "https://e-dokumenty.mf.gov.pl";

        /// <summary>
        /// The JPK gateway (REST) and its production and test servers.
        /// </summary>
        public static Uri AdresBramkiJpk { get; set; } = new Uri("https://e-dokumenty.mf.gov.pl/");
        public static string SerwerProdukcyjnyJPK { get; set; } = "https://e-dokumenty.mf.gov.pl";
        public static string SerwerTestowyJPK { get; set; } = "https://test-e-dokumenty.mf.gov.pl";

        /// <summary>
        /// The KAS financial-statement service.
        /// </summary>
        public static Uri AdresSerwisuSprawozdan { get; set; } = new Uri("https://e-sprawozdania.mf.gov.pl/");

        #endregion

        #region Formaty, kody i limity

        public const string FormatDatyBezCzasu = "yyyy-MM-dd";
        public const string FormatDatyOrazCzasu = "yyyy-MM-dd HH:mm:ss";
        public const string FormatDatyInny = "dd.MM.yyyy";
        public const string NazwaCultureInfo = "pl-PL";
        public const string KodPl = "PL";
        public const int DlugoscNip = 10;
        public const string NazwaProgramuEDeklaracje = "e-Deklaracje";

        /// <summary>
        /// The status code of a document that the e-declaration gateway processed correctly.
        /// </summary>
        public const int StatusPoprawnegoPrzetworzeniaDokumentu = 200;

        /// <summary>
        /// Item1: the status of a correct sending; Item2: the least number of requests for the UPO.
        /// </summary>
        public static readonly Tuple<int, int> PrawidloweInformacjeOWysylce = Tuple.Create(StatusPoprawnegoPrzetworzeniaDokumentu, 2);

        public const int DefaultNumberOfTriesSendingToEDeclarations = 3;

        /// <summary>
        /// The pauses, in milliseconds, between two requests for the UPO.
        /// </summary>
        public static int ZwlokaPomiedzyProbami { get; set; } = 3000;
        public static int OdstepMiedzyZapytaniami { get; set; } = 1000;

        public const string DomyslnaWersjaSchemyUpo = "7";
        public const int DeclarationsFilterNumerOfYears = 5;
        public const string DeclarationsAllYearsFilter = "AllYears";
        public const string DeclarationsAllYearsFilterText = "Wszystkie lata";
        public const string DeclarationsCurrentFilter = "CurrentYear";
        public const string DeclarationsCurrentYearFilterText = "Bieżący rok";
        public const string DeclarationsLast12MonthsFilter = "Last12Months";
        public const string DeclarationsLast12MonthsFilterText = "Ostatnie 12 miesięcy";

        public const string InitRequestSignaturesCollectionName = "InitRequestSignatures";
        public const string FinancialStatementSignaturesCollectionName = "FinancialStatementSignatures";

        public const string ErrorOutOfMemoryException = "Zabrakło pamięci do wykonania operacji. Zamknij inne programy i spróbuj ponownie.";

        /// <summary>
        /// Whether this build talks to the test servers.
        /// </summary>
        public static bool CzyWersjaTestowa { get; set; }

        /// <summary>
        /// The workstation's id sent with the declarations: the machine name.
        /// </summary>
        public static string IdentyfikatorStanowiska => Environment.MachineName;

        /// <summary>
        /// The balance-import answer the user asked to remember for the rest of the session.
        /// </summary>
        public static BilansImportKolumnaOdpowiedz? BilansImportKolumnaOdpowiedzZapamietana { get; set; }

        /// <summary>
        /// The background colour of the form fields, which a print without shading removes.
        /// </summary>
        public static Color ClientApplicationReplacedBackgroundColor => Color.FromRgb(0xE6, 0xF0, 0xFA);

        #endregion

        #region Nazwy plików załączników

        public static readonly AttachmentFileNamePattern AttachmentFileNamePatternForFinancialStatementAdditionalDocumentFiles =
            new AttachmentFileNamePattern(@"[A-Za-z0-9_\-\. ]+", "Nazwa pliku może zawierać tylko litery bez znaków diakrytycznych, cyfry, spacje oraz znaki _ - .");

        public static readonly AttachmentFileNamePattern[] AdditionalInformationAttachmentsFileNamePatterns =
            { AttachmentFileNamePatternForFinancialStatementAdditionalDocumentFiles };

        public static readonly AttachmentFileNamePattern[] AllAvailableAttachmentsFileNamePatterns =
            { AttachmentFileNamePatternForFinancialStatementAdditionalDocumentFiles };

        #endregion

        #region Szablony kontrolek (klucze zasobów)

        public const string Template_Client_Button = "Template_Client_Button";
        public const string Template_Client_Button_Message = "Template_Client_Button_Message";
        public const string Template_Client_CheckBox = "Template_Client_CheckBox";
        public const string Template_Client_ComboBox = "Template_Client_ComboBox";
        public const string Template_Client_ContentControlGeneral = "Template_Client_ContentControlGeneral";
        public const string Template_Client_ContentControlToCover = "Template_Client_ContentControlToCover";
        public const string Template_Client_ListBox = "Template_Client_ListBox";
        public const string Template_Client_RadioButton = "Template_Client_RadioButton";
        public const string Template_Client_TextBox = "Template_Client_TextBox";
        public const string Template_Client_TextBox_Message = "Template_Client_TextBox_Message";

        #endregion
    }
}
