/*
 * Gathers internal static one-line methods on the main window class that each forward a single
 * read, write, call or event subscription to the object passed in, or to a static member of a
 * library type. None of them touches the window instance or any shared field, so every input comes
 * in as an argument and they can be called in any order. Several return `object` instead of the
 * underlying type, so callers must cast the result before using members specific to that type.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using PelraVia.General.Tools;
using BraneTor.Entities;
using BraneTor.Kontrolki.TabPages;
using BraneTor.PackageForms.Controls;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using License = Nordazo.AktywacjaAplikacji.AktywacjaWebService.License;
using Nordazo.FileSystemTools;
using KonfiguracjaUzytkownikaProjekt;
using DrukProject;
using DrukProject.Deklaracje;
using DrukProject.Entities.Package;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Saving;
using DostawcaDrukowProject.Tools;
using ExceptionExtensionProject;
using FileLockerProject;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;
using WzoryDrukowUstawienia.Entities;
using WzoryDrukowDrukowanie;
using WPFMessages;
using WPFMessages.Entities;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Reads the flag directly from the package; there is no check or lookup.
		/// </summary>
		internal static bool IsPackageReadOnly(Package package)
		{
			return package.IsReadOnly;
		}

		/// <summary>
		/// Monitoring is started on the caller's provider; this method keeps no reference to it, so
		/// the caller owns that provider's lifetime.
		/// </summary>
		internal static void StartSaveMonitor(PackageNeedsToBeSavedInfoProvider provider, Package package, DostawcaDrukow dostawca)
		{
			provider.StartMonitor(package, dostawca);
		}

		internal static object GetFirstMainForm(Package package)
		{
			return package.GetFirstMainForm();
		}

		internal static bool GetDontAddToLastOpenedList(PackageOpenParams openParams)
		{
			return openParams.DontAddToLastOpenedList;
		}

		internal static Guid GetPackageFormId(PackageForm packageForm)
		{
			return packageForm.Id;
		}

		internal static void FillExpanderForms(PackageFormsExpander expander, Package package, KonfiguracjaUzytkownika konfiguracja)
		{
			expander.FillForms(package, konfiguracja);
		}

		internal static void SetVisibility(UIElement element, Visibility visibility)
		{
			element.Visibility = visibility;
		}

		/// <summary>
		/// The key comes back as `object`, so code needing its real type must cast it.
		/// </summary>
		internal static object GetActivationKey(AktywacjaAplikacjiInfo info)
		{
			return info.Klucz;
		}

		/// <summary>
		/// The status returned by the form provider is passed back unchanged, so the caller decides
		/// what a failed recalculation means.
		/// </summary>
		internal static StatusOperacji.Status RecalculateAllForms(DostawcaDrukow dostawca)
		{
			return dostawca.PrzeliczWszystkieDruki();
		}

		internal static void SetPackageFailedToDeserialize(DostawcaDrukow dostawca, bool value)
		{
			dostawca.PackageFailedToDeserialize = value;
		}

		internal static void SetPrintPreviewSettings(DrukowanieWspolne.DrukowanieWspolne drukowanie, UstawieniaPodgladuWydruku ustawienia)
		{
			drukowanie.UstawieniaPodgladuWydruku = ustawienia;
		}

		internal static string GetExceptionMessage(Exception exception)
		{
			return exception.Message;
		}

		/// <summary>
		/// Returns whatever `ExceptionExtension.ErrorInfo` builds for the exception, typed as
		/// `object`; the message alone is available from `GetExceptionMessage`.
		/// </summary>
		internal static object GetErrorInfo(Exception exception)
		{
			return ExceptionExtension.ErrorInfo(exception);
		}

		internal static bool CanCheckPackageFormsUpdate(Package package)
		{
			return package.CanCheckPackageFormsUpdate();
		}

		/// <summary>
		/// For an Add or Reset notification `OldItems` is null, so callers should check `Action` or
		/// null before iterating.
		/// </summary>
		internal static IList GetOldItems(NotifyCollectionChangedEventArgs args)
		{
			return args.OldItems;
		}

		/// <summary>
		/// `Current` is only meaningful after `MoveNext` has returned true; reading it earlier or
		/// after the end is undefined for non-generic enumerators.
		/// </summary>
		internal static object GetCurrent(IEnumerator enumerator)
		{
			return enumerator.Current;
		}

		internal static object GetTabPage(BraneTorScrollableTabControl tabControl, Guid formId)
		{
			return tabControl.GetTabPage(formId);
		}

		internal static bool MoveNext(IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}

		/// <summary>
		/// For a Remove or Reset notification `NewItems` is null.
		/// </summary>
		internal static IList GetNewItems(NotifyCollectionChangedEventArgs args)
		{
			return args.NewItems;
		}

		/// <summary>
		/// `OldStartingIndex` is -1 when the change carries no old position, e.g. Add or Reset.
		/// </summary>
		internal static int GetOldStartingIndex(NotifyCollectionChangedEventArgs args)
		{
			return args.OldStartingIndex;
		}

		/// <summary>
		/// `NewStartingIndex` is -1 when the change carries no new position, e.g. Remove or Reset.
		/// </summary>
		internal static int GetNewStartingIndex(NotifyCollectionChangedEventArgs args)
		{
			return args.NewStartingIndex;
		}

		internal static void SetIsFirstInBranch(PackageForm packageForm, bool value)
		{
			packageForm.IsFirstInBranch = value;
		}

		internal static void SetIsLastInBranch(PackageForm packageForm, bool value)
		{
			packageForm.IsLastInBranch = value;
		}

		internal static bool GetPackageAutosortowanieZalacznikow(Package package)
		{
			return package.AutosortowanieZalacznikow;
		}

		internal static void SetFormAutosortowanieZalacznikow(PackageForm packageForm, bool value)
		{
			packageForm.AutosortowanieZalacznikow = value;
		}

		/// <summary>
		/// Writes to the form's `OridinalNumber` property, spelled as the property is declared.
		/// </summary>
		internal static void SetOrdinalNumber(PackageForm packageForm, string value)
		{
			packageForm.OridinalNumber = value;
		}

		internal static void SetSelectedItem(Selector selector, object item)
		{
			selector.SelectedItem = item;
		}

		/// <summary>
		/// The configuration path is handed back as `object`; pass it to `FileExists` only after
		/// casting to string.
		/// </summary>
		internal static object GetConfigurationFilePath()
		{
			return Ustawienia.PlikKonfiguracyjny;
		}

		internal static bool FileExists(string path)
		{
			// `File.Exists` never throws: a null, empty or invalid path, or a file the process
			// cannot see, all yield false.
			return File.Exists(path);
		}

		internal static void SetRodzajZakladki(BraneTorCloseableTabItem tabItem, Enums.RodzajZakladki value)
		{
			tabItem.RodzajZakladki = value;
		}

		internal static void SetBindingSource(Binding binding, object source)
		{
			// A `Binding` is sealed once it is in use, so setting `Source` must happen before
			// `ApplyBinding`, or WPF throws `InvalidOperationException`.
			binding.Source = source;
		}

		internal static BindingExpressionBase ApplyBinding(DependencyObject target, DependencyProperty property, BindingBase binding)
		{
			// Any binding already on that property is replaced, and the returned expression is the
			// live instance for the target.
			return BindingOperations.SetBinding(target, property, binding);
		}

		internal static object GetErrorMissingPackageFormFilesText()
		{
			return Teksty.PackageForms.ErrorMissingPackageFormFiles;
		}

		/// <summary>
		/// Removing a handler that was never added is a no-op, so this is safe to call before
		/// `AddHideCalendarsHandler`; adding twice without removing makes the handler run twice.
		/// </summary>
		internal static void RemoveHideCalendarsHandler(OtwartyDruk otwartyDruk, EventHandler handler)
		{
			otwartyDruk.ChceSchowacKalendarzeEvent -= handler;
		}

		internal static void AddHideCalendarsHandler(OtwartyDruk otwartyDruk, EventHandler handler)
		{
			otwartyDruk.ChceSchowacKalendarzeEvent += handler;
		}

		/// <summary>
		/// There is no matching add method for this event here; subscriptions come from elsewhere,
		/// and this removes one of them.
		/// </summary>
		internal static void RemoveHideMultiSelectListHandler(OtwartyDruk otwartyDruk, EventHandler handler)
		{
			otwartyDruk.ChceSchowacListeWielokrotnegoWyboruEvent -= handler;
		}

		internal static void RemoveFocusScrollViewerHandler(OtwartyDruk otwartyDruk, EventHandler handler)
		{
			otwartyDruk.ChceFocusNaScrollViewerEvent -= handler;
		}

		internal static void AddFocusScrollViewerHandler(OtwartyDruk otwartyDruk, EventHandler handler)
		{
			otwartyDruk.ChceFocusNaScrollViewerEvent += handler;
		}

		internal static StatusOperacji.Status RecalculateForm(OtwartyDruk otwartyDruk)
		{
			return otwartyDruk.ObliczeniaPrzelicz();
		}

		internal static int GetCurrentPageNumber(OtwartyDruk otwartyDruk)
		{
			return otwartyDruk.AktualnaStronaNumer;
		}

		internal static void SetDataContext(FrameworkElement element, object dataContext)
		{
			element.DataContext = dataContext;
		}

		internal static Cursor GetWaitCursor()
		{
			return Cursors.Wait;
		}

		/// <summary>
		/// Goes through `NewFormatConverter`, which also receives cloud information and the
		/// application kind; `MoveAndReplaceFile` below uses the plain file-system helper with an
		/// overwrite flag and a backup path instead.
		/// </summary>
		internal static StatusOperacji.Status MoveAndReplaceConvertedFile(string sourcePath, string targetPath, PackageCloudInfo cloudInfo, ApplicationsUsingCloud application)
		{
			return NewFormatConverter.MoveAndReplaceFile(sourcePath, targetPath, cloudInfo, application);
		}

		internal static void UnlockLockedFiles(FileLocker fileLocker, string path)
		{
			fileLocker.UnlockLockedFiles(path);
		}

		/// <summary>
		/// With `recursive` false, `Directory.Delete` throws `IOException` if the directory is not
		/// empty.
		/// </summary>
		internal static void DeleteDirectory(string path, bool recursive)
		{
			Directory.Delete(path, recursive);
		}

		internal static void ShowInformation(string message, Window owner)
		{
			Information.Show(message, owner);
		}

		internal static StatusOperacji.Status MoveAndReplaceFile(string sourcePath, string targetPath, bool overwrite, string backupPath)
		{
			return FileSystemTool.MoveAndReplaceFile(sourcePath, targetPath, overwrite, backupPath);
		}

		internal static void SetTextWrapping(TextBlock textBlock, TextWrapping wrapping)
		{
			textBlock.TextWrapping = wrapping;
		}

		internal static object GetInlines(TextBlock textBlock)
		{
			// Returns the live `Inlines` collection as `object`; cast it to add runs to the text
			// block.
			return textBlock.Inlines;
		}

		internal static void SetMessageWindowType(MessageParameters parameters, WPFMessages.Enums.WindowType windowType)
		{
			parameters.WindowType = windowType;
		}

		internal static void CleanUp(DostawcaDrukow dostawca)
		{
			dostawca.Posprzataj();
		}

		internal static void CleanCloudPackage(PackageCloudInfo cloudInfo)
		{
			cloudInfo.CleanPackage();
		}

		internal static object GetCloudTempPath(PackageCloudInfo cloudInfo)
		{
			return cloudInfo.TempPath;
		}

		internal static ItemCollection GetItems(ItemsControl itemsControl)
		{
			// The returned `ItemCollection` is the control's own collection, not a copy, so
			// `ClearItems` and `AddItem` change the control directly.
			return itemsControl.Items;
		}

		internal static void ClearItems(ItemCollection items)
		{
			// `ItemCollection.Clear` throws `InvalidOperationException` while the control is bound
			// through `ItemsSource`.
			items.Clear();
		}

		internal static object GetOpenedDruk(OtwartyDruk otwartyDruk)
		{
			return otwartyDruk.Druk;
		}

		/// <summary>
		/// `string.Concat` treats null parts as empty, so ("a", null, "b") gives "ab".
		/// </summary>
		internal static string ConcatStrings(string first, string second, string third)
		{
			return string.Concat(first, second, third);
		}

		internal static int AddItem(ItemCollection items, object item)
		{
			// Returns the index at which the item was added; this throws while `ItemsSource` is
			// set.
			return items.Add(item);
		}

		internal static object GetFormVersion(Druk druk)
		{
			return DrukProgramMechanizmy.GetFormVersion(druk);
		}

		internal static void ToolBarAutoDisplayOverflowArrow(ToolBar toolBar)
		{
			DrukProgramMechanizmy.ToolBarAutoDisplayOverflowArrow(toolBar);
		}

		internal static void ToolBarRemoveArrow(ToolBar toolBar)
		{
			DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar);
		}

		internal static IEnumerable GetLogicalChildrenOf(FrameworkElement element)
		{
			// Only logical children are enumerated; template-generated visual parts are not
			// included.
			return LogicalTreeHelper.GetChildren(element);
		}

		internal static IEnumerator GetEnumerator(IEnumerable enumerable)
		{
			return enumerable.GetEnumerator();
		}

		internal static void SetIsEnabled(UIElement element, bool isEnabled)
		{
			element.IsEnabled = isEnabled;
		}

		internal static Nordazo.AktywacjaAplikacji.Enums.StanAktywacji GetStanAktywacji(AktywacjaAplikacjiInfo info)
		{
			return info.StanAktywacji;
		}

		internal static int GetRodzajAktywacji(AktywacjaAplikacjiInfo info)
		{
			return info.RodzajAktywacjiInt;
		}

		/// <summary>
		/// Forwards the page number unchanged to `StronaJest`; `GetPageCount` gives the number of
		/// pages from `LiczbaStron`.
		/// </summary>
		internal static bool PageExists(Druk druk, int pageNumber)
		{
			return druk.StronaJest(pageNumber);
		}

		internal static int GetPageCount(Druk druk)
		{
			return druk.LiczbaStron;
		}

		internal static BazaKontrahentowProject.Enums.DeclarationType GetDeclarationType(EDeklaracje deklaracja)
		{
			return deklaracja.DeclarationType;
		}

		internal static bool FinancialStatementHaveFormulas(DostawcaDrukow dostawca)
		{
			return dostawca.FinancialStatementHaveFormulas();
		}

		internal static bool IsGeneratingFinancialStatementForKRSDisabled(DostawcaDrukow dostawca)
		{
			return dostawca.IsGeneratingFinancialStatementForKRSDisabled();
		}

		internal static bool IsSendingFinancialStatementToKASIsDisabled(DostawcaDrukow dostawca)
		{
			return dostawca.IsSendingFinancialStatementToKASIsDisabled();
		}

		/// <summary>
		/// An index of -1 clears the selection.
		/// </summary>
		internal static void SetSelectedIndex(Selector selector, int index)
		{
			selector.SelectedIndex = index;
		}

		/// <summary>
		/// For key combinations handled as system keys (e.g. with Alt), WPF reports `Key.System`
		/// and the real key is in `SystemKey`.
		/// </summary>
		internal static Key GetKey(KeyEventArgs args)
		{
			return args.Key;
		}

		/// <summary>
		/// Setting `Handled` to true stops further routed handlers that did not register for
		/// handled events.
		/// </summary>
		internal static void SetHandled(RoutedEventArgs args, bool handled)
		{
			args.Handled = handled;
		}

		internal static void MoveToControlByTabOrder(OtwartyDruk otwartyDruk, UIElement element, DrukProject.Enums.KierunekPrzechodzenia kierunek, string name)
		{
			otwartyDruk.KontrolkaByTabOrder(element, kierunek, name);
		}

		internal static void SetCancel(CancelEventArgs args, bool cancel)
		{
			// Setting `Cancel` to true in a closing handler keeps the window open.
			args.Cancel = cancel;
		}

		internal static object GetSaveBeforeCloseApplicationQuestion()
		{
			return Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedZamknieciemAplikacji;
		}

		internal static void CleanConversionTempLocations(PelraVia.General.Tools.ConversionManager.ConversionManager conversionManager)
		{
			conversionManager.CleanTempLocations();
		}

		internal static void RemoveLoadedHandler(FrameworkElement element, RoutedEventHandler handler)
		{
			element.Loaded -= handler;
		}

		/// <summary>
		/// Returns the shared `Settings.Default` instance, so `GetZoom` reads the value currently
		/// held in it.
		/// </summary>
		internal static BraneTorSharedResources.Properties.Settings GetSharedSettings()
		{
			return BraneTorSharedResources.Properties.Settings.Default;
		}

		internal static double GetZoom(BraneTorSharedResources.Properties.Settings settings)
		{
			return settings.Zoom;
		}

		internal static void SetLastZoom(KonfiguracjaUzytkownika konfiguracja, double zoom)
		{
			konfiguracja.OstatniaSkalaPowiekszenia = zoom;
		}

		/// <summary>
		/// Returns Normal, Minimized or Maximized; `SetWindowIsMaximized` only stores a bool, so a
		/// minimized window has to be mapped by the caller.
		/// </summary>
		internal static WindowState GetWindowState(Window window)
		{
			return window.WindowState;
		}

		internal static void SetWindowIsMaximized(KonfiguracjaOkna konfiguracjaOkna, bool isMaximized)
		{
			konfiguracjaOkna.WindowIsMaximized = isMaximized;
		}

		internal static KonfiguracjaOkna GetWindowConfiguration(KonfiguracjaUzytkownika konfiguracja)
		{
			return konfiguracja.KonfiguracjaOkna;
		}

		/// <summary>
		/// `ActualWidth` is 0 until layout has run and reflects the rendered size, which can differ
		/// from `Width`.
		/// </summary>
		internal static double GetActualWidth(FrameworkElement element)
		{
			return element.ActualWidth;
		}

		internal static void SetWindowWidth(KonfiguracjaOkna konfiguracjaOkna, double width)
		{
			konfiguracjaOkna.WindowWidth = width;
		}

		/// <summary>
		/// `ActualHeight` is likewise 0 before the first layout pass.
		/// </summary>
		internal static double GetActualHeight(FrameworkElement element)
		{
			return element.ActualHeight;
		}

		internal static void SetWindowHeight(KonfiguracjaOkna konfiguracjaOkna, double height)
		{
			konfiguracjaOkna.WindowHeight = height;
		}

		/// <summary>
		/// Calls the overload without a path, unlike `UnlockLockedFiles`, which passes a specific
		/// path.
		/// </summary>
		internal static void UnlockAllLockedFiles(FileLocker fileLocker)
		{
			fileLocker.UnlockLockedFiles();
		}

		internal static Assembly GetResourceAssembly()
		{
			return Application.ResourceAssembly;
		}

		internal static bool StringContains(string text, string value)
		{
			// `string.Contains` is ordinal and case-sensitive; a null `value` throws
			// `ArgumentNullException`.
			return text.Contains(value);
		}

		internal static DateTime GetLicenseExpirationDate(License license)
		{
			// Returns only the expiration date; any comparison with the current time is left to
			// the caller.
			return license.ExpirationDate;
		}

		internal static void SetOwner(Window window, Window owner)
		{
			// An owned window is minimized and closed together with its owner and stays above it;
			// a window cannot own itself.
			window.Owner = owner;
		}
	}
}
