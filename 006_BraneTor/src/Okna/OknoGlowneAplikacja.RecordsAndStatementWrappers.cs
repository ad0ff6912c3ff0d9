/*
 * Gives the main application window a flat set of internal static members, and each one forwards
 * one call, reads one property or writes one property. The objects involved come from the
 * document, print, import, messaging and WPF libraries. None of these members touches instance
 * state of the window, so they can be called without a window instance and in any order. Data
 * moves only through arguments and return values: getters hand values back, mostly typed as
 * object; setters store a single argument; and the event helpers attach handlers to controls and
 * command bindings. No argument is checked before it is used.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using AssemblyInfoProject;
using BazaKontrahentowProject.Entities.Helpers;
using DrukProject.Entities.Package;
using BraneTor.ApplicationLogin;
using BraneTor.Okna.Konfiguracja;
using System.Windows.Media.Animation;
using PelraVia.FinancialStatement;
using DrukProject.ElectronicFinancialStatements;
using BraneTor.Import;
using DrukProject.Entities.PodsumowanieDokumentu;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.Texts;
using PelraVia.General;
using DrukProject.Entities;
using Nordazo.AktywacjaAplikacji;
using Nordazo.ExternalTasksRunner;
using System.ServiceModel;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using EksportDrukow.Enums;
using ElectronicFinancialStatements;
using Nordazo.WindowsRegistryHandler;
using Microsoft.Win32;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using DostawcaDrukowProject.Entities;
using WzoryDrukowUstawienia;
using BraneTor.Teksty;
using KonfiguracjaUzytkownikaProjekt;
using PdfReportProject;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, DostawcaDrukowProject.FormsManager.Reload.IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// The reordering is left entirely to DostawcaDrukow. pozycja is passed on unchecked, so
        /// the accepted range and the Status returned for a bad position come from that method, not
        /// from here.
        /// </summary>
        internal static StatusOperacji.Status ZmienKolejnoscOtwartychDrukow(global::DostawcaDrukowProject.Entities.DostawcaDrukow dostawcaDrukow, global::DrukProject.Entities.Package.PackageForm druk, int pozycja)
        {
            return dostawcaDrukow.ZmienKolejnoscOtwartychDrukow(druk, pozycja);
        }

        /// <summary>
        /// Returns the setting typed as object, so the caller must cast it to its real type before
        /// using it. The same holds for every getter below that returns object.
        /// </summary>
        internal static object GetLinkPomocTechniczna()
        {
            return WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna;
        }

        /// <summary>
        /// Forwards to the account manager on every call, so the admin answer is never cached here.
        /// </summary>
        internal static bool UserIsAdmin(global::BraneTor.ApplicationLogin.AccountManager accountManager)
        {
            return accountManager.UserIsAdmin();
        }

        internal static object GetPKPiRDocumentData(global::DostawcaDrukowProject.Entities.OtwartyDruk otwartyDruk)
        {
            return otwartyDruk.GetPKPiRDocumentData();
        }

        /// <summary>
        /// The PKPiR and EWP checks go through static helper classes rather than through the entity
        /// itself. The entity is handed over untouched and the helper alone decides the result.
        /// </summary>
        internal static bool IsPKPiRNowe(global::BazaKontrahentowProject.Entities.PKPiR pkpir)
        {
            return global::BazaKontrahentowProject.Entities.Helpers.PKPiRHelper.PKPiRNowe(pkpir);
        }

        internal static bool IsEWPNowe(global::BazaKontrahentowProject.Entities.EWP ewp)
        {
            return global::BazaKontrahentowProject.Entities.Helpers.EWPHelper.EWPNowe(ewp);
        }

        internal static object GetEWPImportFailed()
        {
            return BraneTor.Teksty.Bledy.EWP.ImportFailed;
        }

        internal static object GetPytanieZapisPrzedPrzedluzeniemLicencji()
        {
            return BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedPrzedluzeniemLicencji;
        }

        /// <summary>
        /// Reads the flag straight from the statement object, so a null statement throws
        /// NullReferenceException.
        /// </summary>
        internal static bool GetGeneratePdfFileWhilePassingToEdocuments(global::DrukProject.ElectronicFinancialStatements.ElectronicFinancialStatements statements)
        {
            return statements.GeneratePdfFileWhilePassingToEdocuments;
        }

        /// <summary>
        /// Path.Combine joins the three parts with the directory separator. If a later part is
        /// rooted, the earlier ones are dropped: ("C:\a", "b", "c.xml") gives "C:\a\b\c.xml", while
        /// ("C:\a", "D:\x", "c.xml") gives "D:\x\c.xml". A null part throws ArgumentNullException.
        /// </summary>
        internal static string CombinePath(string path1, string path2, string path3)
        {
            return System.IO.Path.Combine(path1, path2, path3);
        }

        /// <summary>
        /// Forwards to DostawcaDrukow and returns its bool unchanged; the check is made fresh on
        /// each call.
        /// </summary>
        internal static bool IsFinancialStatementForSamorzadowyZakladBudzetowy(global::DostawcaDrukowProject.Entities.DostawcaDrukow dostawcaDrukow)
        {
            return dostawcaDrukow.IsFinancialStatementForSamorzadowyZakladBudzetowy();
        }

        /// <summary>
        /// Each of the three AdditionalFileToAttach setters changes one property and leaves the
        /// others as they were. A caller filling in a file entry must call every setter it needs,
        /// and a null file throws NullReferenceException.
        /// </summary>
        internal static void SetAdditionalFilePath(global::DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach.AdditionalFileToAttach file, string filePath)
        {
            file.FilePath = filePath;
        }

        internal static void SetAdditionalFileSourceFileName(global::DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach.AdditionalFileToAttach file, string sourceFileName)
        {
            file.SourceFileName = sourceFileName;
        }

        internal static void SetAdditionalFileDescription(global::DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach.AdditionalFileToAttach file, string description)
        {
            file.Description = description;
        }

        internal static object GetStatementObjectAsXml(global::DrukProject.ElectronicFinancialStatements.Formulas.FinancialStatementXmlContentInfo contentInfo)
        {
            return contentInfo.StatementObjectAsXml;
        }

        /// <summary>
        /// The size check and the validity check are separate calls. The size check returns a
        /// Status for the XML text alone, while the validity check also needs the schema text, an
        /// XSD validator and an owner window, all passed through unchanged.
        /// </summary>
        internal static StatusOperacji.Status CheckFinancialStatementXmlContentMaxSize(global::ElectronicFinancialStatements.Helpers.IFinancialStatementFileSizeValidator validator, string xmlContent)
        {
            return validator.CheckFinancialStatementXmlContentMaxSize(xmlContent);
        }

        internal static bool CheckIfFinancialStatementXmlContentIsValid(global::ElectronicFinancialStatements.FinancialStatementXmlOnlyGenerator generator, string xmlContent, string schema, global::DrukProject.Deklaracje.IXmlXsdValidator xsdValidator, Window owner)
        {
            return generator.CheckIfFinancialStatementXmlContentIsValid(xmlContent, schema, xsdValidator, owner);
        }

        /// <summary>
        /// The summary depends on the declaration type passed in and comes back as object. The
        /// Podmiot getters below take the Podmiot found inside such a summary once the caller has
        /// cast it.
        /// </summary>
        internal static object GetDocumentSummary(global::DostawcaDrukowProject.Entities.OtwartyDruk otwartyDruk, global::BazaKontrahentowProject.Enums.DeclarationType declarationType)
        {
            return otwartyDruk.GetDocumentSummary(declarationType);
        }

        /// <summary>
        /// The two error texts come from different places, one from WzoryDrukowUstawienia settings
        /// and one from the statement text resources; both are returned as object.
        /// </summary>
        internal static object GetErrorOutOfMemoryException()
        {
            return WzoryDrukowUstawienia.Ustawienia.ErrorOutOfMemoryException;
        }

        internal static object GetGeneralErrorWhileGeneratingXmlFile()
        {
            return global::ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingXmlFile;
        }

        internal static object GetNameToDisplay(global::DrukProject.Entities.Package.PackageForm druk)
        {
            return druk.NameToDisplay;
        }

        /// <summary>
        /// Podmiot1 and Podmiot2 both come back as object, and the field getters below accept any
        /// Podmiot. After a cast, the same getters therefore read fields from either party.
        /// </summary>
        internal static object GetPodmiot1(global::DrukProject.Entities.PodsumowanieDokumentu.PodsumowanieDokumentu podsumowanie)
        {
            return podsumowanie.Podmiot1;
        }

        internal static object GetNumerRegon(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.NumerRegon;
        }

        internal static object GetNumerNip(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.NumerNip;
        }

        internal static object GetImie(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.Imie;
        }

        internal static object GetNazwisko(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.Nazwisko;
        }

        internal static object GetNazwa(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.Nazwa;
        }

        /// <summary>
        /// Uses string ==, which compares values ordinally and case-sensitively and does not throw
        /// on null. Two nulls give true, null against "abc" gives false, and "abc" against "ABC"
        /// gives false.
        /// </summary>
        internal static bool StringEquals(string first, string second)
        {
            return first == second;
        }

        internal static object GetPodmiot2(global::DrukProject.Entities.PodsumowanieDokumentu.PodsumowanieDokumentu podsumowanie)
        {
            return podsumowanie.Podmiot2;
        }

        internal static object GetNumerKrs(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.NumerKrs;
        }

        internal static object GetNumerPesel(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.NumerPesel;
        }

        internal static object GetIdentyfikatorPodatnika(global::DrukProject.Entities.PodsumowanieDokumentu.Podmiot podmiot)
        {
            return podmiot.IdentyfikatorPodatnika;
        }

        internal static object GetUrzadSkarbowyKod(global::DrukProject.Entities.PodsumowanieDokumentu.PodsumowanieDokumentu podsumowanie)
        {
            return podsumowanie.UrzadSkarbowyKod;
        }

        /// <summary>
        /// Unlike most getters here, this one returns the JPK type as its enum type, so the caller
        /// needs no cast.
        /// </summary>
        internal static global::BazaKontrahentowProject.Enums.JpkType GetJpkType(global::DrukProject.Deklaracje.EDeklaracje eDeklaracje)
        {
            return eDeklaracje.JpkType;
        }

        internal static object GetWersjaSchemy(global::DrukProject.Entities.PodsumowanieDokumentu.PodsumowanieDokumentu podsumowanie)
        {
            return podsumowanie.WersjaSchemy;
        }

        internal static object GetRodzajDokumentuJPK(global::DrukProject.Entities.PodsumowanieDokumentu.PodsumowanieDokumentu podsumowanie)
        {
            return podsumowanie.RodzajDokumentuJPK;
        }

        /// <summary>
        /// Each Dokument setter below assigns one field. Fields with suffix 1 and suffix 2 sit side
        /// by side on the same document. Rola1, IdAplikacja, RodzajDokumentuDeklaracji and TypUpo
        /// take int, and the rest take string. A null dokument throws NullReferenceException.
        /// </summary>
        internal static void SetIdentyfikatorPodatnika(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.IdentyfikatorPodatnika = value;
        }

        internal static void SetNumerPeselPodatnika(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.NumerPeselPodatnika = value;
        }

        internal static void SetNumerRegonPodatnika(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.NumerRegonPodatnika = value;
        }

        internal static void SetPodmiot1(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.Podmiot1 = value;
        }

        internal static void SetRola1(global::BazaKontrahentowProject.Entities.Dokument dokument, int value)
        {
            dokument.Rola1 = value;
        }

        internal static void SetImiePierwsze1(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.ImiePierwsze1 = value;
        }

        internal static void SetNazwisko1(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.Nazwisko1 = value;
        }

        internal static void SetIdentyfikatorPodatnika2(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.IdentyfikatorPodatnika2 = value;
        }

        internal static void SetNumerKrsPodatnika2(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.NumerKrsPodatnika2 = value;
        }

        internal static void SetNumerPeselPodatnika2(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.NumerPeselPodatnika2 = value;
        }

        internal static void SetImiePierwsze2(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.ImiePierwsze2 = value;
        }

        internal static void SetIdAplikacja(global::BazaKontrahentowProject.Entities.Dokument dokument, int value)
        {
            dokument.IdAplikacja = value;
        }

        internal static void SetSchematXsd(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.SchematXsd = value;
        }

        internal static void SetRodzajDokumentuDeklaracji(global::BazaKontrahentowProject.Entities.Dokument dokument, int value)
        {
            dokument.RodzajDokumentuDeklaracji = value;
        }

        internal static void SetTypUpo(global::BazaKontrahentowProject.Entities.Dokument dokument, int value)
        {
            dokument.TypUpo = value;
        }

        internal static void SetKodFormularza(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.KodFormularza = value;
        }

        internal static void SetKodSystemowy(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.KodSystemowy = value;
        }

        internal static void SetRodzajDokumentuJPK(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.RodzajDokumentuJPK = value;
        }

        internal static void SetAliasPodatnika1(global::BazaKontrahentowProject.Entities.Dokument dokument, string value)
        {
            dokument.AliasPodatnika1 = value;
        }

        /// <summary>
        /// DostawcaDrukow decides this on each call and nothing is stored here, so repeated calls
        /// can give different answers if the provider's state changes.
        /// </summary>
        internal static bool CanOperateOnFinancialStatement(global::DostawcaDrukowProject.Entities.DostawcaDrukow dostawcaDrukow)
        {
            return dostawcaDrukow.CanOperateOnFinancialStatement();
        }

        /// <summary>
        /// The import checks and importer creation are static calls on the import classes. The only
        /// thing added here is that the result's type is widened to object where the method is
        /// typed that way.
        /// </summary>
        internal static bool CanImportFromNordazoFormat(global::DostawcaDrukowDruki.Entities.DostawcaDrukowDruki dostawcaDrukowDruki, global::DrukProject.Entities.Package.Package package)
        {
            return BraneTor.FinancialStatements.Import.Importer.CanImportFromNordazoFormat(dostawcaDrukowDruki, package);
        }

        internal static object GetMessageBeforeImportingDataOnlyNordazo()
        {
            return global::ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MessageBeforeImportingDataOnlyNordazo;
        }

        internal static object GetMessageBeforeImportingDataBilansAndNordazo()
        {
            return global::ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MessageBeforeImportingDataBilansAndNordazo;
        }

        /// <summary>
        /// The flag decides which filter text the importer builds, and the result is passed back
        /// unchanged as object.
        /// </summary>
        internal static object GenerateImportWindowFilesFilter(bool canImportFromBilansNordazo2017)
        {
            return BraneTor.FinancialStatements.Import.Importer.GenerateImportWindowFilesFilter(canImportFromBilansNordazo2017);
        }

        /// <summary>
        /// The importer is chosen by ImporterFactory from the file path and application info, then
        /// returned as object for the caller to cast.
        /// </summary>
        internal static object GetImporter(string filePath, global::DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)
        {
            return BraneTor.FinancialStatements.Import.ImporterFactory.GetImporter(filePath, applicationInfo);
        }

        /// <summary>
        /// Takes no arguments, so the chosen import option comes entirely from the called method.
        /// </summary>
        internal static global::DrukProject.Import.BilansImportOpcja BilansImportOpcjePytanie()
        {
            return BraneTor.Import.ImportTools.BilansImportOpcjePytanie();
        }

        /// <summary>
        /// Stores only the target on the parameters object; nothing else on it is changed.
        /// </summary>
        internal static void SetCelPrzenoszenia(global::DrukProject.Import.ParametryPrzenoszeniaDanych parametry, global::DrukProject.Import.CelPrzenoszeniaDanych cel)
        {
            parametry.CelPrzenoszenia = cel;
        }

        internal static object GetImportDataWindowTitle()
        {
            return global::ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportDataWindowTitle;
        }

        /// <summary>
        /// The two link getters read UstawieniaProgram, while GetLinkPomocTechniczna reads
        /// WzoryDrukowUstawienia.Ustawienia; each result must be cast to its real type.
        /// </summary>
        internal static object GetLinkStronaZFilmami()
        {
            return UstawieniaProgram.LinkStronaZFilmami;
        }

        internal static bool HasInformationsAboutForm(global::DrukProject.Entities.Package.PackageForm druk)
        {
            return druk.HasInformationsAboutForm;
        }

        internal static object GetQuestionAboutSavingChangesBeforeStartingConversion()
        {
            return global::PelraVia.FinancialStatement.Texts.ConvertXmlIntoNordazoTexts.QuestionAboutSavingChangesBeforeStartingConversion;
        }

        /// <summary>
        /// Passes the owner window on to the conversion manager and returns its bool answer as it
        /// is.
        /// </summary>
        internal static bool DisplayQuestionThatNotEveryDataCanBeImported(global::PelraVia.FinancialStatement.Tools.ConversionManager.FinancialStatementConversionManager conversionManager, Window owner)
        {
            return conversionManager.DisplayQuestionWithInformationThatNotEveryDataCanBeImported(owner);
        }

        /// <summary>
        /// Success and FilePath are read by separate calls, so a caller can test Success before it
        /// uses the path.
        /// </summary>
        internal static bool IsConversionSuccess(global::PelraVia.General.FileToConvertInfo fileInfo)
        {
            return fileInfo.Success;
        }

        internal static object GetFileToConvertPath(global::PelraVia.General.FileToConvertInfo fileInfo)
        {
            return fileInfo.FilePath;
        }

        internal static object GetLinkSprawozdaniaFinansowe()
        {
            return UstawieniaProgram.LinkSprawozdaniaFinansoweNordazo;
        }

        /// <summary>
        /// RoutedCommand.Execute starts routing at target and looks for a CommandBinding on it or
        /// its ancestors. The parameter is handed to whichever Executed handler runs.
        /// </summary>
        internal static void ExecuteCommand(RoutedCommand command, object parameter, IInputElement target)
        {
            command.Execute(parameter, target);
        }

        /// <summary>
        /// Only reads the flag from the cleanup window instance given; this method neither shows
        /// nor closes that window.
        /// </summary>
        internal static bool ApplicationNeedsToBeRestarted(BraneTor.Okna.Konfiguracja.OknoCzyszczenieDanych okno)
        {
            return okno.ApplicationNeedsToBeRestarted;
        }

        internal static bool DocumentExist(global::DostawcaDrukowProject.Entities.DocumentExistInDeclarationsResult result)
        {
            return result.DocumentExist;
        }

        /// <summary>
        /// FontWeight is a dependency property, so this sets a local value that overrides any
        /// weight the element would inherit from its parent.
        /// </summary>
        internal static void SetFontWeight(System.Windows.Documents.TextElement element, System.Windows.FontWeight fontWeight)
        {
            element.FontWeight = fontWeight;
        }

        /// <summary>
        /// Each MessageParameters setter changes one option and leaves the rest. The width is taken
        /// as int and is not checked here.
        /// </summary>
        internal static void SetYesButtonCustomText(global::WPFMessages.Entities.MessageParameters parameters, string text)
        {
            parameters.YesButtonCustomText = text;
        }

        internal static void SetWindowWidth(global::WPFMessages.Entities.MessageParameters parameters, int width)
        {
            parameters.WindowWidth = width;
        }

        internal static object GetResponse(global::WPFMessages.Windows.MessageWindow messageWindow)
        {
            return messageWindow.Response;
        }

        /// <summary>
        /// These two overloads of Package.GetMainForm look up by the form's Guid or by the form
        /// object, and both return the result as object.
        /// </summary>
        internal static object GetMainFormById(global::DrukProject.Entities.Package.Package package, Guid formId)
        {
            return package.GetMainForm(formId);
        }

        internal static object GetMainFormForForm(global::DrukProject.Entities.Package.Package package, global::DrukProject.Entities.Package.PackageForm druk)
        {
            return package.GetMainForm(druk);
        }

        /// <summary>
        /// Delegate.CreateDelegate binds the named instance method of target to the given delegate
        /// type, matching the name case-sensitively. A missing method, or a signature that does not
        /// fit delegateType, throws ArgumentException. The result is typed object and must be cast
        /// to the handler type before it is passed to the Add methods below.
        /// </summary>
        internal static object CreateHandlerDelegate(Type delegateType, object target, string methodName)
        {
            return Delegate.CreateDelegate(delegateType, target, methodName);
        }

        /// <summary>
        /// Each Add method subscribes with +=, so calling it twice with the same handler makes that
        /// handler run twice per event, and nothing here unsubscribes. While subscribed, the source
        /// keeps a reference to the handler's target. Setting Cancel to true in a Closing handler
        /// keeps the window open.
        /// </summary>
        internal static void AddClosingHandler(Window window, CancelEventHandler handler)
        {
            window.Closing += handler;
        }

        internal static void AddLoadedHandler(FrameworkElement element, RoutedEventHandler handler)
        {
            element.Loaded += handler;
        }

        /// <summary>
        /// PreviewMouseDown is the tunnelling event, raised from the root down to the element
        /// before the bubbling MouseDown. A handler here therefore sees the click before the
        /// element's own MouseDown handlers.
        /// </summary>
        internal static void AddPreviewMouseDownHandler(UIElement element, MouseButtonEventHandler handler)
        {
            element.PreviewMouseDown += handler;
        }

        internal static void AddSizeChangedHandler(FrameworkElement element, SizeChangedEventHandler handler)
        {
            element.SizeChanged += handler;
        }

        /// <summary>
        /// PreviewMouseWheel also tunnels ahead of MouseWheel and shares its event data. Marking it
        /// Handled stops ordinary MouseWheel handlers from running.
        /// </summary>
        internal static void AddPreviewMouseWheelHandler(UIElement element, MouseWheelEventHandler handler)
        {
            element.PreviewMouseWheel += handler;
        }

        /// <summary>
        /// Executed runs when the bound command is executed. CanExecute is queried to decide
        /// whether the command is enabled, so a CanExecute handler that never sets CanExecute to
        /// true leaves the command disabled.
        /// </summary>
        internal static void AddExecutedHandler(CommandBinding binding, ExecutedRoutedEventHandler handler)
        {
            binding.Executed += handler;
        }

        internal static void AddCanExecuteHandler(CommandBinding binding, CanExecuteRoutedEventHandler handler)
        {
            binding.CanExecute += handler;
        }
    }
}
