/*
 * Static pass-through helpers for the main window's partial class. Each one takes its arguments as
 * object or as a primitive, casts them to a concrete type, and does a single thing: a property
 * read, a property write, an event subscription or a method call. Reference results come back as
 * object, so the caller must cast them again. The helpers hold no state and need no particular
 * call order. A wrong argument type throws InvalidCastException, and a null receiver throws
 * NullReferenceException at the member access. NoInlining stops the JIT from folding any helper
 * into its caller, so each call stays its own stack frame.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Rejestr;
using Nordazo.AktywacjaAplikacji;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the days-after-expiry figure from the activation info exactly as stored, as a
        /// double with no rounding or clamping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PobierzDniPoWygasnieciuLicencji(object e) { return ((Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)e).DniPoWygasnieciuLicencji; }
        /// <summary>
        /// Returns the general settings section of the user configuration as object. Callers such
        /// as CzyWeryfikowacDruk cast it to UstawieniaOgolne.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzUstawieniaOgolne(object e) { return ((KonfiguracjaUzytkownika)e).Ogolne; }
        /// <summary>
        /// Writes the whole-day count onto the license warning. Converting from the double that
        /// PobierzDniDoKonca returns is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawDniDoKoncaOstrzezenia(object e, int i) { ((LicenseWarning)e).DaysToEnd = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime PobierzDataDo(object e) { return ((Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)e).DataDo; }
        /// <summary>
        /// Reads the registry-backed flag that says whether the end-of-activation reminder may
        /// still be shown. UstawPokazPrzypomnienieKoniecAktywacji writes it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PobierzPokazPrzypomnienieKoniecAktywacji(object e) { return ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaPokazPrzypomnienieKoniecAktywacji; }
        /// <summary>
        /// Returns local time (Kind Local). Two calls can return different instants, so a caller
        /// that needs one consistent moment should read it once and reuse it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime PobierzTeraz() { return DateTime.Now; }
        /// <summary>
        /// Returns a negative number when e is earlier, zero when the two are equal, and a positive
        /// number when e is later. For example, a 10:00 value against 12:00 on the same day gives a
        /// negative result. Only ticks are compared; DateTimeKind is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PorownajDaty(DateTime e, DateTime i) { return DateTime.Compare(e, i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawRodzajOstrzezenia(object e, Nordazo.AktywacjaAplikacji.Enums.LicenseWarningKind i) { ((LicenseWarning)e).LicenseWarningKind = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawPokazOstrzezenie(object e, bool i) { ((LicenseWarning)e).ShowWarning = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawPokazPrzypomnienieKoniecAktywacji(object e, bool i) { ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaPokazPrzypomnienieKoniecAktywacji = i; }
        /// <summary>
        /// Stores an int day count in the registry handler. A fractional day count read as a double
        /// must be converted by the caller before it gets here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawLiczbaDniDoKonca(object e, int i) { ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaLiczbaDniDoKonca = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PobierzDniDoKonca(object e) { return ((Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)e).DniDoKonca; }
        /// <summary>
        /// Reads a static program setting, so there is no receiver that could be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PobierzPrzypomnieniePierwszeKoniecAbonamentu() { return UstawieniaProgram.PrzypomnieniePierwszeKoniecAbonamentu; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime PobierzDataOstatniegoWyswietleniaZblizajacySieKoniec(object e) { return ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawWyrownanieTekstu(object e, TextAlignment i) { ((System.Windows.Controls.TextBlock)e).TextAlignment = i; }
        /// <summary>
        /// Builds the "activation ending soon" message for the given day count and returns it as
        /// object, to be used as the string in DodajTekstDoInlines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzInformacjaAktywacjaZblizajacySieKoniec(int e) { return Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaAktywacjaZblizajacySieKoniec(e); }
        /// <summary>
        /// Environment.NewLine is "\r\n" on Windows. It is passed on as object so it can go through
        /// DodajTekstDoInlines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzNowaLinia() { return Environment.NewLine; }
        /// <summary>
        /// InlineCollection.Add(string) wraps the text in a new Run and appends it at the end. The
        /// order of calls is the order of the text on screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DodajTekstDoInlines(object e, object i) { ((InlineCollection)e).Add((System.String)i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzTekstAdresSklep() { return UstawieniaProgram.TekstAdresSklep; }
        /// <summary>
        /// string.Concat treats a null part as empty, so Concat(null, "x") gives "x" rather than
        /// throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PolaczTeksty(object e, object i) { return string.Concat((System.String)e,(System.String)i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzLinkSklepZamowLicencje() { return UstawieniaProgram.LinkSklepZamowLicencje; }
        /// <summary>
        /// The value must already be a Uri instance. Passing a plain string throws
        /// InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawAdresLinku(object e, object i) { ((Hyperlink)e).NavigateUri = (System.Uri)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzFormatDatyInny() { return WzoryDrukowUstawienia.Ustawienia.FormatDatyInny; }
        /// <summary>
        /// Returns the current thread's culture, not a fixed one, so date formatting with
        /// FormatDatyInny follows the user's regional settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzBiezacaKulture() { return System.Globalization.CultureInfo.CurrentCulture; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzTytulOknaWaznoscLicencji() { return Nordazo.AktywacjaAplikacji.Texts.Informations.TytulOknaWaznoscLicencji; }
        /// <summary>
        /// The message body accepts any UIElement, for example a TextBlock or a StackPanel
        /// assembled with UstawOrientacje and DodajElement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawTrescKomunikatu(object e, object i) { ((WPFMessages.Entities.MessageParameters)e).MessageContent = (System.Windows.UIElement)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawPokazPrzypomnijPozniej(object e, bool i) { ((WPFMessages.Entities.MessageParameters)e).ShowRemindMeLater = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawZaznaczPrzypomnijPozniej(object e, bool i) { ((WPFMessages.Entities.MessageParameters)e).CheckRemindMeLater = i; }
        /// <summary>
        /// Persists the moment the approaching-end message was last shown. Together with
        /// PobierzDataOstatniegoWyswietleniaZblizajacySieKoniec and PorownajDaty, this lets a
        /// caller limit how often the message appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawDataOstatniegoWyswietleniaZblizajacySieKoniec(object e, DateTime i) { ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawOrientacje(object e, Orientation i) { ((System.Windows.Controls.StackPanel)e).Orientation = i; }
        /// <summary>
        /// Returns the string length. A null string throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PobierzDlugoscTekstu(object e) { return ((System.String)e).Length; }
        /// <summary>
        /// Returns the panel's live Children collection. Elements added to it through DodajElement
        /// appear in the panel right away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzElementyPanelu(object e) { return ((System.Windows.Controls.Panel)e).Children; }
        /// <summary>
        /// Returns the index the element was given; the first element added to an empty panel gets
        /// 0. WPF throws if the element already has a logical parent elsewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DodajElement(object e, object i) { return ((UIElementCollection)e).Add((System.Windows.UIElement)i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FontWeight PobierzPogrubienie() { return System.Windows.FontWeights.Bold; }
        /// <summary>
        /// Takes any Span. Hyperlink derives from Span, so the inlines of a hyperlink can be
        /// reached this way too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzInlines(object e) { return ((Span)e).Inlines; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzLinkPomocTechnicznaOtwieranieDrukow() { return UstawieniaProgram.LinkPomocTechnicznaOtwieranieDruków; }
        /// <summary>
        /// Each call subscribes once more. Calling it twice with the same handler makes it run
        /// twice per click, and a null handler leaves the subscriptions unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DodajObslugeNawigacji(object e, object i) { ((Hyperlink)e).RequestNavigate += (RequestNavigateEventHandler)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawMargines(object e, Thickness i) { ((System.Windows.FrameworkElement)e).Margin = i; }
        /// <summary>
        /// Returns the shared singleton instance of the connection checker. OtworzAdresLinku
        /// expects it as its first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzSprawdzaczPolaczenia() { return Nordazo.InternetConnection.ConnectionChecker.Instance; }
        /// <summary>
        /// Opens the given address through the connection checker and returns its operation status
        /// rather than throwing on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StatusOperacji.Status OtworzAdresLinku(object e, object i) { return ((Nordazo.InternetConnection.ConnectionChecker)e).OpenLinkAddress((System.String)i); }
        /// <summary>
        /// Returns the process-wide certificate validation callback used by ServicePointManager
        /// connections, or null when none is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzWalidacjeCertyfikatu() { return System.Net.ServicePointManager.ServerCertificateValidationCallback; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzNazweWlasciwosciOtwieranegoDruku() { return UstawieniaProgram.OtwieranyDrukPropertyName; }
        /// <summary>
        /// Application.Properties is one dictionary shared across the whole application. Reading or
        /// writing a key such as the one from PobierzNazweWlasciwosciOtwieranegoDruku affects every
        /// window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzWlasciwosciAplikacji(object e) { return ((Application)e).Properties; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PobierzLiczbeZRejestru(object e) { return ((ObslugaRejestru)e).ZaszyfrowanaLiczba2; }
        /// <summary>
        /// Math.Abs(int.MinValue) throws OverflowException because the positive value does not fit
        /// in an int. Every other input returns its magnitude; for example, -5 becomes 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int WartoscBezwzgledna(int e) { return Math.Abs(e); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PobierzStatusWeryfikacji(object e) { return ((Nordazo.AktywacjaAplikacji.Registry.ObslugaRejestruAktywacja)e).AktywacjaStatusWeryfikacji; }
        /// <summary>
        /// The watcher argument is cast to IActivationProcessWatcher, which this window implements,
        /// so the window itself can be passed to receive activation-check callbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SprawdzAktywacjeOnLine(object e, object i) { ((Nordazo.AktywacjaAplikacji.AktywacjaAplikacji)e).SprawdzPrawidlowoscAktywacjiOnLine((IActivationProcessWatcher)i); }
        /// <summary>
        /// With IsBackground set to true, the thread does not keep the process alive once all
        /// foreground threads have ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawWatekWTle(object e, bool i) { ((System.Threading.Thread)e).IsBackground = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid PobierzIdentyfikatorDrukuZakladki(object e) { return ((BraneTor.Kontrolki.TabPages.BraneTorCloseableTabItem)e).IdentyfikatorDruku; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid PobierzIdentyfikatorOtwartegoDruku(object e) { return ((DostawcaDrukowProject.Entities.OtwartyDruk)e).IdentyfikatorDruku; }
        /// <summary>
        /// Guids compare by value, so the result is true only when the tab shows a different
        /// document from the open document's identifier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyRozneIdentyfikatory(Guid e, Guid i) { return e != i; }
        /// <summary>
        /// Closes the window. It does the same as ZamknijOknoPodrzedne; both raise the Closing and
        /// Closed events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ZamknijOkno(object e) { ((System.Windows.Window)e).Close(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzPierwszeUstawienieProgramu() { return UstawieniaProgram.PobierzPierwszeUstawienie(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzDrugieUstawienieProgramu() { return UstawieniaProgram.PobierzDrugieUstawienie(); }
        /// <summary>
        /// Triggers the update check on the given checker object. Any result is handled inside that
        /// object, because nothing is returned here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SprawdzDostepnaWersje(object e) { ((ApplicationUpdateChecker.AktualizacjaAplikacji)e).SprawdzDostepnaWersje(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawTypBazyDanych(object e, DatabaseTypes i) { ((KonfiguracjaBazyDanych)e).DatabaseType = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawBiezacegoUzytkownika(object e, object i) { ((BraneTor.ApplicationLogin.AccountManager)e).CurrentUserSet((BazaKontrahentowProject.Entities.User)i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzAdresSerwera(object e) { return ((KonfiguracjaBazyDanych)e).ServerAdress; }
        /// <summary>
        /// First step of a chain: the proxy gives a client, PobierzFilmyInstruktazowe calls the
        /// service through it, PobierzListeFilmow extracts the list, and UstawZrodloElementow binds
        /// that list to a control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzKlientaUslugi(object e) { return ((WzoryDrukowWebService.DrukiWebServiceConnectionProxy)e).GetClient(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzFilmyInstruktazowe(object e) { return ((WzoryDrukowWebService.DrukiWebService.NordazoDrukiPortTypeClient)e).PobierzFilmyInstruktazowe(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzListeFilmow(object e) { return ((WzoryDrukowWebService.DrukiWebService.ListaFilmowResponse)e).ListaFilmow; }
        /// <summary>
        /// Setting ItemsSource replaces any previous source. WPF throws InvalidOperationException
        /// if items were already added directly to the Items collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawZrodloElementow(object e, object i) { ((ItemsControl)e).ItemsSource = (System.Collections.IEnumerable)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ZamknijOknoPodrzedne(object e) { ((System.Windows.Window)e).Close(); }
        /// <summary>
        /// Records the V1 dictionary conversion value and reports success or failure as a status
        /// instead of an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StatusOperacji.Status UstawKonwersjeSlownikowV1(int e) { return BazaKontrahentowProject.Entities.Helpers.SettingsHelper.ConvertedToNewDictionaryValuesV1Set(e); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StatusOperacji.Status UstawStatusKonwersjiSlownikowV1(int e) { return BazaKontrahentowProject.Entities.Helpers.SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(e); }
        /// <summary>
        /// Subscribes to Closed, which fires after the window has closed. A second subscription
        /// runs the handler twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DodajObslugeZamkniecia(object e, object i) { ((System.Windows.Window)e).Closed += (System.EventHandler)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PobierzIdKomunikatu(object e) { return ((WpfOknoInformacyjne.Interfaces.IKomunikat)e).Id; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzWyswietloneKomunikaty(object e) { return ((KonfiguracjaUzytkownika)e).WyswietloneKomunikaty; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzKomunikat(object e) { return ((WpfOknoInformacyjne.Okna.OknoInformacyjne)e).Komunikat; }
        /// <summary>
        /// Registers that the message was shown, with the timestamp o supplied by the caller rather
        /// than read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ZarejestrujWyswietlenie(object e, object i, DateTime o) { ((KonfiguracjaUzytkownikaProjekt.WyswietloneKomunikaty)e).WyswietlenieZarejestruj((WpfOknoInformacyjne.Interfaces.IKomunikat)i, o); }
        /// <summary>
        /// Returns the assembly that contains this code, which may differ from the process entry
        /// assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzWykonywanyZestaw() { return System.Reflection.Assembly.GetExecutingAssembly(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzInformacjeZestawu(object e, object i) { return ((AssemblyInfoProject.AssemblyInfoClass)e).Info((System.Reflection.Assembly)i); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyPokazacZmiany(object e) { return ((WzoryDrukowWebService.DrukiWebService.ChangelogHtml)e).windowShow; }
        /// <summary>
        /// Returns the changelog window width as an int, exactly as sent by the service.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PobierzSzerokoscOknaZmian(object e) { return ((WzoryDrukowWebService.DrukiWebService.ChangelogHtml)e).windowWidth; }
        /// <summary>
        /// Version equality compares every component, so 1.2 differs from 1.2.0: an unset build
        /// number is -1, not 0. Null operands are handled by the operators without throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyWersjeRozne(object e, object i) { return ((System.Version)e) != ((System.Version)i); }
        /// <summary>
        /// Stores the given version in the registry handler. Comparing with CzyWersjeRozne first
        /// avoids rewriting an unchanged value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ZapiszWersjeWRejestrze(object e, object i) { ((ObslugaRejestru)e).ZapisanaWersja = (System.Version)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzHtmlZmian(object e) { return ((WzoryDrukowWebService.DrukiWebService.ChangelogHtml)e).html; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyWersjeRowne(object e, object i) { return ((System.Version)e) == ((System.Version)i); }
        /// <summary>
        /// Reads the saved maximized flag. UstawStanOkna is used to apply it to the live window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyOknoZmaksymalizowane(object e) { return ((KonfiguracjaOkna)e).WindowIsMaximized; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawStanOkna(object e, System.Windows.WindowState i) { ((System.Windows.Window)e).WindowState = i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PobierzWysokoscOkna(object e) { return ((KonfiguracjaOkna)e).WindowHeight; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CloudServices PobierzUsluguChmury(object e) { return ((BraneTorCloudStorage.Entities.PackageCloudInfo)e).CloudService; }
        /// <summary>
        /// Runs the enum-to-description converter with value i, target type o, parameter p and
        /// culture s, returning whatever the converter yields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object KonwertujEnumNaOpis(object e, object i, Type o, object p, object s) { return ((KonwerteryProject.EnumToDescriptionConverter)e).Convert(i, o, p, (System.Globalization.CultureInfo)s); }
        /// <summary>
        /// Path.GetFileName strips the directory, so "C:\dir\file.txt" gives "file.txt". A null
        /// path gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzNazwePliku(object e) { return System.IO.Path.GetFileName((string)e); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzNazweProduktu(object e) { return ((AssemblyInfoProject.AssemblyInfoElement)e).AssemblyProduct; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzTytulAplikacjaKomercyjna() { return Nordazo.AktywacjaAplikacji.Texts.Informations.TytulAplikacjaKomercyjna; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzNazweFirmy(object e) { return ((AssemblyInfoProject.AssemblyInfoElement)e).AssemblyCompany; }
        /// <summary>
        /// The title must already be a string. Another type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawTytulOkna(object e, object i) { ((System.Windows.Window)e).Title = (System.String)i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzPytanieCzyZapisacZmianyPrzedDrukowaniem() { return BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedDrukowaniem; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyWeryfikowacDruk(object e) { return ((UstawieniaOgolne)e).CzyWeryfikowacDruk; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzUstawieniaDrukowania(object e) { return ((KonfiguracjaUzytkownika)e).UstawieniaDrukowanie; }
        /// <summary>
        /// Reads the footer-disabled flag from the printing settings. It feeds the
        /// czyWylaczoneDrukowanieStopki argument of DrukujPaczke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyWylaczoneDrukowanieStopki(object e) { return ((WzoryDrukowUstawienia.Konfiguracja.UstawieniaDrukowania)e).CzyWylaczoneDrukowanieStopki; }
        /// <summary>
        /// Passes eight arguments to PackagePrint in the same order. Four of them are adjacent
        /// bools, so swapping two of them still compiles but prints with the wrong options.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrukujPaczke(object e, object i, object o, object p, bool drukujInformacjaNordazo, bool czyWylaczoneDrukowanieStopki, bool rodzajAktywacjiDarmowy, bool aplikacjaJestKomercyjnaAktywna, object s) { ((BraneTor.DrukowanieWspolne.DrukowanieWspolne)e).PackagePrint((DrukProject.Entities.Package.Package)i, (DostawcaDrukowProject.Entities.OtwartyDruk)o, (DostawcaDrukowProject.Entities.DostawcaDrukow)p, drukujInformacjaNordazo, czyWylaczoneDrukowanieStopki, rodzajAktywacjiDarmowy, aplikacjaJestKomercyjnaAktywna, (System.String)s); }
        /// <summary>
        /// Dispatcher.CurrentDispatcher belongs to the calling thread and is created if that thread
        /// has none. Called from a background thread, it does not return the UI dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzBiezacyDispatcher() { return System.Windows.Threading.Dispatcher.CurrentDispatcher; }
        /// <summary>
        /// Reads the package's saved flag. A caller can combine it with
        /// PobierzPytanieCzyZapisacZmianyPrzedDrukowaniem to ask about unsaved changes before
        /// printing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzyPaczkaZapisana(object e) { return ((DrukProject.Entities.Package.Package)e).WasSaved; }
    }
}
