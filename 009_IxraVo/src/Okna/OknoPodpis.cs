/*
 * Holds the state of a WPF window that takes a document through numbered signing steps and then
 * sends it, as dependency fields, bindable properties and fixed texts. Each public property setter
 * stores its value in a backing field and raises PropertyChanged with the property's name, so that
 * XAML bindings on this window refresh. Most setters return early when the value is unchanged. The
 * authorisation-method setter has no such check, and for a document whose OsobaFizyczna is false
 * it also removes two SignType flags.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ClassExtensionProject;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Calculations.Helpers;
using KonfiguracjaUzytkownikaProjekt;
using BazaKontrahentowProject.Enums;
using IxraVo.JPK.Classes;
using Package = DrukProject.Entities.Package.Package;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged
    {
        #region Pola

        /// <summary>
        /// Services and settings kept for the window's lifetime. All are readonly, so they can only
        /// be assigned in a constructor, except _jpkDocumentTools, which any method of the class
        /// may replace later.
        /// </summary>
        private readonly Package _package;
        private JpkDocumentTools _jpkDocumentTools;
        private readonly IUpoProvider _upoProvider;
        private readonly IWsHelper _wsHelper;
        private readonly IPackageFormsManipulator _packageFormsManipulator;
        private readonly bool _czyTo12;
        private readonly UstawieniaEDeklaracje _ustawieniaEDeklaracje;
        private readonly ApplicationInfo _applicationInfo;
        #endregion Pola

        #region Zdarzenia

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local first means that a subscriber removed between the
            // null check and the call cannot cause a NullReferenceException on the invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Zdarzenia

        #region Właściwości

        /// <summary>
        /// Nagłówek okna - odnośnie nazwy kroku
        /// </summary>
        public string KrokNaglowek
        {
            get => _naglowekKroku;
            set
            {
                // Skipping equal values avoids raising PropertyChanged for no change, which would
                // otherwise refresh bindings needlessly and can make two-way bindings echo back.
                // String == compares by content.
                if (_naglowekKroku == value) return;
                _naglowekKroku = value;
                // The property name comes from the expression x => x.KrokNaglowek rather than a
                // string literal, so renaming the property keeps the notification name in step
                // with it.
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.KrokNaglowek));
            }
        }

        /// <summary>
        /// Zawartość tekstowa buttona "Wyślij dokumenty"
        /// </summary>
        public string ButtonWyslijTekst
        {
            get => _buttonWyslijTekst;
            set
            {
                if (value == _buttonWyslijTekst) return;
                _buttonWyslijTekst = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.ButtonWyslijTekst));
            }
        }

        /// <summary>
        /// Zawartość tekstowa TextBlocka "Wyślij dokumenty"
        /// </summary>
        public string TextBlockWyslijTekst
        {
            get => _textBlockWyslijTekst;
            set
            {
                if (value == _textBlockWyslijTekst) return;
                _textBlockWyslijTekst = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.TextBlockWyslijTekst));
            }
        }

        /// <summary>
        /// Ścieżka podpisanego pliku
        /// </summary>
        public string SciezkaPlikPodpisany
        {
            get => _sciezkaPlikPodpisany;
            set
            {
                if (value == _sciezkaPlikPodpisany) return;
                _sciezkaPlikPodpisany = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.SciezkaPlikPodpisany));
            }
        }

        /// <summary>
        /// Model dokumentu
        /// </summary>
        public BazaKontrahentowProject.Entities.Dokument Dokument
        {
            get => _dokument;
            set
            {
                if (value == _dokument) return;
                _dokument = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.Dokument));
            }
        }

        /// <summary>
        /// Możliwe sposoby autoryzacji -> podpis elektroniczny, podpis nadany za pomocą Profilu Zaufanego,
        /// ręcznego wpisania danych autoryzujących.
        /// </summary>
        public SignType MetodaAutoryzacjiEDeklaracjeKopia
        {
            get => _metodaAutoryzacji;
            set
            {
                // The value is stored before it is filtered, and there is no equality check, so
                // PropertyChanged is raised on every assignment, even of the same value.
                _metodaAutoryzacji = value;

                // Filtering applies only when the document exists and OsobaFizyczna is explicitly
                // false. A null document, a null OsobaFizyczna or true keeps every requested flag.
                if (_dokument != null && _dokument.OsobaFizyczna.HasValue && _dokument.OsobaFizyczna.Value == false)
                {
                    // Subtraction clears a flag correctly only when that flag is already set,
                    // hence the HasFlag test. If a flag worth 1 were subtracted from a value of 2,
                    // the result would be 1, which swaps one method for another instead of
                    // removing one.
                    if (_metodaAutoryzacji.HasFlag(SignType.PODPIS_CERTYFIKATEM_KWALIFIKOWANYM))
                        _metodaAutoryzacji -= SignType.PODPIS_CERTYFIKATEM_KWALIFIKOWANYM;

                    if (_metodaAutoryzacji.HasFlag(SignType.PODPIS_DANE_AUTORYZUJACE))
                        _metodaAutoryzacji -= SignType.PODPIS_DANE_AUTORYZUJACE;
                }

                // Raised unconditionally, including when the value ends unchanged after filtering,
                // so listeners always see the filtered value and never the one the caller passed
                // in.
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.MetodaAutoryzacjiEDeklaracjeKopia));
            }
        }

        /// <summary>
        /// Flaga informująca czy występują więcej niż jeden możliwy rodzaj autoryzacji
        /// </summary>
        public bool MultipleAuthorizationMethods
        {
            get => _multipleAuthorizationMethods;
            set
            {
                if (value == _multipleAuthorizationMethods) return;
                _multipleAuthorizationMethods = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.MultipleAuthorizationMethods));
            }
        }

        /// <summary>
        /// Momentalna zawartość tekstowa TextBlocka "Status odpowiedzi"
        /// </summary>
        public string StatusOdpowiedzi
        {
            get => _statusOdpowiedzi;
            set
            {
                if (value == _statusOdpowiedzi) return;
                _statusOdpowiedzi = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.StatusOdpowiedzi));
            }
        }

        /// <summary>
        /// Flaga kontrolująca widoczność przycisku "Wyślij Deklarację"
        /// </summary>
        public bool CzyPokazacPrzyciskWysylki
        {
            get => _czyPokazacPrzyciskWysylki;
            set
            {
                if (value == _czyPokazacPrzyciskWysylki) return;
                _czyPokazacPrzyciskWysylki = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.CzyPokazacPrzyciskWysylki));
            }
        }

        /// <summary>
        ///  Flaga kontrolująca widoczność przycisku "Zamknij"
        /// </summary>
        public bool CzyPokazacPrzyciskZamknij
        {
            get => _czyPokazacPrzyciskZamknij;
            set
            {
                if (value == _czyPokazacPrzyciskZamknij) return;
                _czyPokazacPrzyciskZamknij = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.CzyPokazacPrzyciskZamknij));
            }
        }

        /// <summary>
        /// Przetrzymuje numer UPO
        /// </summary>
        public Guid GuidUpo
        {
            // Guid equality compares the value. With no initializer, the field holds Guid.Empty
            // until a number is assigned.
            get => _guidUpo;
            set
            {
                if (value == _guidUpo) return;
                _guidUpo = value;
                OnPropertyChanged(MembersOf<OknoPodpis>.GetName(x => x.GuidUpo));
            }
        }
        #endregion Właściwości

        #region Dalsze pola i właściwości

        /// <summary>
        /// Backing fields of the properties above, with no initializers. The strings and _dokument
        /// start null, the bools start false and _guidUpo starts as Guid.Empty.
        /// </summary>
        private string _naglowekKroku;
        private string _buttonWyslijTekst;
        private string _sciezkaPlikPodpisany;
        private BazaKontrahentowProject.Entities.Dokument _dokument;
        private string _textBlockWyslijTekst;
        private SignType _metodaAutoryzacji;
        private bool _multipleAuthorizationMethods;
        private string _statusOdpowiedzi;
        private bool _czyPokazacPrzyciskWysylki;
        private bool _czyPokazacPrzyciskZamknij;
        private Guid _guidUpo;
        /// <summary>
        /// Also uninitialised. _encryption and _key start null and the flags start false, so code
        /// that reads them must allow for that until they are assigned.
        /// </summary>
        private Encryption _encryption;
        private byte[] _key;
        private bool _kryptografiaAktywna;
        private bool _calculationsInitialized;
        private bool _aplikacjaJestKomercyjna;
        // The imported signed file, whether its comparison matched, and the backing field of
        // ImportSignedFileWithTrustedProfileSucess (OknoPodpis.TrustedProfile.cs).
        private byte[] _importedSignedFile;
        private bool _importedSignedFileMatches;
        private bool _importSignedFileWithTrustedProfileSucess;
        #endregion

        #region Certyfikat w pliku

        /// <summary>
        /// A certificate kept in a file with which the JPK send (OknoPodpis.JpkSend.cs) signs the XML at SciezkaXml, and
        /// its passwords; empty unless a caller sets them, since this window signs with the certificate chosen from the
        /// list in step 4.
        /// </summary>
        public string CertificatePath { get; set; }
        public string SciezkaXml { get; set; }
        public string FilePasswordCertyficate { get; set; }
        public string CertificatePassword { get; set; }

        #endregion

        #region Teksty

        // The step headers and send texts the window shows, under the names it uses (their resource is not in the sources;
        // texts after their names), and the path of the authorising-data information page it downloads.
        private static string Strona1Naglowek => "Krok 1: dane podatnika";
        /// <summary>
        /// Each of these expression-bodied properties returns its literal on every access. There is
        /// no Strona6 text; the sending page uses the Strona7 names for its header, its rejected
        /// and sent messages, and its prompt to send.
        /// </summary>
        private static string Strona2Naglowek => "Krok 2: deklaracja XML";
        private static string Strona3Naglowek => "Krok 3: sposób podpisu";
        private static string Strona4Naglowek => "Krok 4: podpis";
        private static string Strona5Naglowek => "Krok 5: dokument podpisany";
        private static string Strona7Naglowek => "Wysyłka dokumentu";
        private static string Strona7Xsd2Naglowek => "Dokument odrzucony";
        /// <summary>
        /// Shown when the sending page reports a rejection, and paired with the Strona7Xsd2Naglowek
        /// header.
        /// </summary>
        private static string Strona7OdpowiedzWyslij2 => "Dokument został odrzucony. Popraw go, podpisz i wyślij ponownie.";
        private static string Strona7SprawdzenieNaglowek => "Sprawdzenie statusu dokumentu";
        private static string Strona7SprawdzenieWyslij1 => "Dokument został wysłany. Sprawdź jego status i pobierz UPO.";
        private static string Strona7Wyslij1 => "Wyślij dokument do bramki e-Deklaracji.";
        /// <summary>
        /// The three captions of the send button on the sending page: first sending, checking the
        /// status of a sent document, and sending again after a rejection. Each pairs with the
        /// Strona7 message of the same situation.
        /// </summary>
        private static string ButtonPodpiszWyslij1 => "Wyślij";
        private static string ButtonPodpiszWyslij2 => "Sprawdź status";
        private static string ButtonPodpiszWyslij3 => "Wyślij ponownie";
        /// <summary>
        /// Unlike the literals above, this path is computed on every access. It combines the
        /// configured e-Deklaracje HTML directory with the prefix that GeneratePrefix returns for
        /// the Info service, so it follows the current value of that setting rather than the value
        /// at startup.
        /// </summary>
        private static string Strona5InfoPath => System.IO.Path.Combine(WzoryDrukowUstawienia.Ustawienia.KatalogEDeklaracjeHtml, Klasy.PrefiksyXML.GeneratePrefix(null, Klasy.DeclarationServicePrefix.Info));

        #endregion
    }
}
