/*
 * Gives this window class a set of static helpers, each doing exactly one thing: a call, a
 * property read or write, or an event subscription on the operand passed in. Most operands arrive
 * typed as object and are cast to the concrete type inside the helper. A wrong runtime type
 * therefore fails only at run time, with InvalidCastException. A null target fails with
 * NullReferenceException at the member access. The helpers hold no state of their own; state lives
 * in the objects passed in or in the static members they read, such as Ustawienia,
 * Properties.Settings.Default, FileLocker.Instancja and Mouse.OverrideCursor.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Saving;
using IxraVo.Klasy;
using ExceptionExtensionProject;
using FileLockerProject;
using KonfiguracjaUzytkownikaProjekt;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Application = System.Windows.Application;
using DrukProject;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DrukProject.Enums;
using WzoryDrukowDrukowanie.Interfaces;
using WzoryDrukowUstawienia;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using ElectronicFinancialStatements.ExportPdf;
using StatusOperacji;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using Path = System.IO.Path;
using IPackageSaver = DrukProject.Entities.Package.Saving.IPackageSaver;

namespace IxraVo
{
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IFormsPdfExporter, IDisposable
    {
        /// <summary>
        /// Turns a RuntimeTypeHandle into its Type. NoInlining is on every helper in this class and
        /// stops the JIT from inlining the body, so each helper stays a separate frame in stack
        /// traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
        /// <summary>
        /// Asks a DostawcaDrukow whether it holds a form with the given id. A non-DostawcaDrukow
        /// argument throws InvalidCastException, and null throws NullReferenceException at the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool JestDruk(object dostawca, Guid id)
        {
            return ((DostawcaDrukow)dostawca).JestDruk(id);
        }
        /// <summary>
        /// Fetches the form for an id from the same provider type as JestDruk and hands the result
        /// back untyped as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DrukPobierz(object dostawca, Guid id)
        {
            return ((DostawcaDrukow)dostawca).DrukPobierz(id);
        }
        /// <summary>
        /// string.Concat treats a null part as empty, so ("A", null, "B") gives "AB". The (string)
        /// casts let null through without error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }
        /// <summary>
        /// Returns the platform line separator, boxed as object; on Windows this is "\r\n".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }
        /// <summary>
        /// Subscribes an EventHandler to the provider's PacakgeNeedsToBeSaved event. Subscribing
        /// the same handler twice registers it twice, and it then runs twice per raise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddPackageNeedsToBeSavedHandler(object provider, object handler)
        {
            ((PackageNeedsToBeSavedInfoProvider)provider).PacakgeNeedsToBeSaved += (EventHandler)handler;
        }
        /// <summary>
        /// Child elements that have no DataContext of their own inherit the new value, so bindings
        /// beneath this element re-evaluate against it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataContext(object element, object dataContext)
        {
            ((FrameworkElement)element).DataContext = dataContext;
        }
        /// <summary>
        /// True for a null reference or a zero-length string. Whitespace-only text counts as
        /// non-empty here, unlike IsNullOrWhiteSpaceString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyString(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }
        /// <summary>
        /// Passes a Dokument to the grid view model's LoadExistingDocument. The first argument must
        /// be a DataGridViewModel and the second a Dokument, or a cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadExistingDocument(object viewModel, object dokument)
        {
            ((DataGridViewModel)viewModel).LoadExistingDocument((Dokument)dokument);
        }
        /// <summary>
        /// Yields the document's UpoType, the same enum that CreateUpoProvider takes and
        /// GetProviderUpoType returns, so the two can be compared directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UpoType GetTypDokumentuUpo(object dokument)
        {
            return ((Dokument)dokument).TypDokumentuUpoEnum;
        }
        /// <summary>
        /// Asks an IUpoFactory for a provider for one UpoType and ApplicationInfo; the provider
        /// comes back untyped as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateUpoProvider(object factory, UpoType upoType, object applicationInfo)
        {
            return ((IUpoFactory)factory).CreateUpoProvider(upoType, (ApplicationInfo)applicationInfo);
        }
        /// <summary>
        /// Reads back the UpoType the provider reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UpoType GetProviderUpoType(object provider)
        {
            return ((IUpoProvider)provider).UpoType;
        }
        /// <summary>
        /// WPF throws InvalidOperationException if Items already holds directly added items.
        /// Passing null clears ItemsSource and returns the control to direct Items mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsSource(object itemsControl, object source)
        {
            ((ItemsControl)itemsControl).ItemsSource = (IEnumerable)source;
        }
        /// <summary>
        /// An index of -1 clears the selection. Any change raises SelectionChanged for handlers
        /// attached through AddSelectionChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedIndex(object selector, int index)
        {
            ((Selector)selector).SelectedIndex = index;
        }
        /// <summary>
        /// Removing a handler that was never attached does nothing. Removing one that was attached
        /// twice takes off only one of its subscriptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDocumentsCollectionChanged(object collection, object handler)
        {
            ((ObservableCollection<Document>)collection).CollectionChanged -= (NotifyCollectionChangedEventHandler)handler;
        }
        /// <summary>
        /// Each call adds one more subscription, so the handler runs once per call per collection
        /// change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDocumentsCollectionChanged(object collection, object handler)
        {
            ((ObservableCollection<Document>)collection).CollectionChanged += (NotifyCollectionChangedEventHandler)handler;
        }
        /// <summary>
        /// Reads the declaration kind enum straight from the Dokument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DeclarationType GetRodzajDokumentuDeklaracji(object dokument)
        {
            return ((Dokument)dokument).RodzajDokumentuDeklaracjiEnum;
        }
        /// <summary>
        /// Returns the package's KasFilesManager untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKasFilesManager(object package)
        {
            return ((DrukProject.Entities.Package.Package)package).KasFilesManager;
        }
        /// <summary>
        /// Goes through IDisposable, so any disposable works. Null is not skipped; it throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }
        /// <summary>
        /// Returns a static value from Ustawienia as object; the sibling filter getters below read
        /// their values the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsAllYearsFilter()
        {
            return Ustawienia.DeclarationsAllYearsFilter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsAllYearsFilterText()
        {
            return Ustawienia.DeclarationsAllYearsFilterText;
        }
        /// <summary>
        /// Local time from DateTime.Now, not UTC.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsCurrentFilter()
        {
            return Ustawienia.DeclarationsCurrentFilter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsCurrentYearFilterText()
        {
            return Ustawienia.DeclarationsCurrentYearFilterText;
        }
        /// <summary>
        /// Writes the display text of a CreationDateFilterItem. Together with SetFilterItemId and
        /// SetFilterItemCompareDate, this fills one filter entry field by field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilterItemText(object item, object text)
        {
            ((CreationDateFilterItem)item).Text = (string)text;
        }
        /// <summary>
        /// Id is a string property; the cast accepts null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilterItemId(object item, object id)
        {
            ((CreationDateFilterItem)item).Id = (string)id;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsLast12MonthsFilter()
        {
            return Ustawienia.DeclarationsLast12MonthsFilter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsLast12MonthsFilterText()
        {
            return Ustawienia.DeclarationsLast12MonthsFilterText;
        }
        /// <summary>
        /// Sets the CompareDate flag on the same filter item type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilterItemCompareDate(object item, bool value)
        {
            ((CreationDateFilterItem)item).CompareDate = value;
        }
        /// <summary>
        /// Reads the default month filter as an int from UstawieniaEDeklaracje; SetMonthFilter
        /// takes the same int type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCreationMonthDefaultFilter(object settings)
        {
            return ((UstawieniaEDeklaracje)settings).CreationMonthDefaultFilter;
        }
        /// <summary>
        /// Forwards a month filter value to the grid view model unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMonthFilter(object viewModel, int month)
        {
            ((DataGridViewModel)viewModel).SetMonthFilter(month);
        }
        /// <summary>
        /// Forwards an archive filter value to the grid view model unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArchiveFilter(object viewModel, int filter)
        {
            ((DataGridViewModel)viewModel).SetArchiveFilter(filter);
        }
        /// <summary>
        /// Detaches a SelectionChanged handler. Paired with AddSelectionChanged, it lets a
        /// selection be set in code without triggering the handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSelectionChanged(object selector, object handler)
        {
            ((Selector)selector).SelectionChanged -= (SelectionChangedEventHandler)handler;
        }
        /// <summary>
        /// Returns the control's live ItemCollection, not a copy; later additions or removals show
        /// through it, and GetItemAt indexes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItems(object itemsControl)
        {
            return ((ItemsControl)itemsControl).Items;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedItem(object selector, object item)
        {
            ((Selector)selector).SelectedItem = item;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectionChanged(object selector, object handler)
        {
            ((Selector)selector).SelectionChanged += (SelectionChangedEventHandler)handler;
        }
        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemAt(object items, int index)
        {
            return ((ItemCollection)items)[index];
        }
        /// <summary>
        /// Null when the window was shown without an owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWindowOwner(object window)
        {
            return ((Window)window).Owner;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWindowIcon(object window)
        {
            return ((Window)window).Icon;
        }
        /// <summary>
        /// Static program name from Ustawienia, returned as object for SetWindowTitle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNazwaProgramuEDeklaracje()
        {
            return Ustawienia.NazwaProgramuEDeklaracje;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWindowTitle(object window, object title)
        {
            ((Window)window).Title = (string)title;
        }
        /// <summary>
        /// Reads the last zoom scale stored in UstawieniaEDeklaracje as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetOstatniaSkalaPowiekszenia(object settings)
        {
            return ((UstawieniaEDeklaracje)settings).OstatniaSkalaPowiekszeniaEDeklaracje;
        }
        /// <summary>
        /// Returns the application-wide settings singleton.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultSettings()
        {
            return Properties.Settings.Default;
        }
        /// <summary>
        /// Changes only the in-memory Zoom value; it persists only if Save is called on the
        /// settings object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSettingsZoom(object settings, double value)
        {
            ((Properties.Settings)settings).Zoom = value;
        }
        /// <summary>
        /// Returns an Array of the enum's values ordered by underlying value. A type that is not an
        /// enum throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumValues(Type enumType)
        {
            return Enum.GetValues(enumType);
        }
        /// <summary>
        /// Reads the view model's CalkowitaIlosc count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCalkowitaIlosc(object viewModel)
        {
            return ((DataGridViewModel)viewModel).CalkowitaIlosc;
        }
        /// <summary>
        /// Collapsed frees the element's layout space; Hidden keeps the space but draws nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetElementVisibility(object element, Visibility visibility)
        {
            ((UIElement)element).Visibility = visibility;
        }
        /// <summary>
        /// Setting false also disables every child of the element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetElementEnabled(object element, bool enabled)
        {
            ((UIElement)element).IsEnabled = enabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsArchiwalny(object dokument)
        {
            return ((Dokument)dokument).Archiwalny;
        }
        /// <summary>
        /// Static file prefix setting from Ustawienia.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrefiksPlikNordazo()
        {
            return Ustawienia.PrefiksPlikNordazo;
        }
        /// <summary>
        /// Returns the document's Uid untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDokumentUid(object dokument)
        {
            return ((Dokument)dokument).Uid;
        }
        /// <summary>
        /// File.Exists never throws here: it returns false for null, empty or malformed paths and
        /// for files the process cannot access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }
        /// <summary>
        /// Shows an error message owned by the given window. ShowErrorWithCaption is the variant
        /// with a caption.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowError(object message, object owner)
        {
            WPFMessages.Error.Show((string)message, (Window)owner);
        }
        /// <summary>
        /// Passes a Dokument to DokumentZarzadzanie.DokumentNowy and returns its int result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DokumentNowy(object dokument)
        {
            return DokumentZarzadzanie.DokumentNowy((Dokument)dokument);
        }
        /// <summary>
        /// Asks the UstawieniaEDeklaracje instance for the declarations folder path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeclarationsPath(object settings)
        {
            return ((UstawieniaEDeklaracje)settings).GetDeclarationsPath();
        }
        /// <summary>
        /// Builds a path from three string parts through Narzedzia.TworzSciezke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TworzSciezke(object first, object second, object third)
        {
            return Narzedzia.TworzSciezke((string)first, (string)second, (string)third);
        }
        /// <summary>
        /// Stores a declaration document id through IPackageStoreDeclarationId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveDeclarationDocumentId(object store, object documentId)
        {
            ((IPackageStoreDeclarationId)store).SaveDeclarationDocumentId((string)documentId);
        }
        /// <summary>
        /// True for null, empty or whitespace-only text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpaceString(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }
        /// <summary>
        /// A null part throws ArgumentNullException, and a rooted second part discards the first.
        /// For example, ("dir", "file.xml") gives "dir\file.xml" on Windows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }
        /// <summary>
        /// Opens or fetches a session from the NHibernateSessionManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSession(object sessionManager)
        {
            return ((NHibernateSessionManager)sessionManager).GetSession();
        }
        /// <summary>
        /// Sets the package's SentToEDeklaracje flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSentToEDeklaracje(object package, bool value)
        {
            ((DrukProject.Entities.Package.Package)package).SentToEDeklaracje = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }
        /// <summary>
        /// Counts a Collection&lt;PackageForm&gt;; any other collection type fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPackageFormsCount(object forms)
        {
            return ((Collection<PackageForm>)forms).Count;
        }
        /// <summary>
        /// Returns the form's Guid. Guid is a value type, so nothing is boxed back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetPackageFormId(object form)
        {
            return ((PackageForm)form).Id;
        }
        /// <summary>
        /// Sets the form's SubdirectoryWithFiles; the cast accepts null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubdirectoryWithFiles(object form, object subdirectory)
        {
            ((PackageForm)form).SubdirectoryWithFiles = (string)subdirectory;
        }
        /// <summary>
        /// Scrolls the DataGrid until the row for the item is visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScrollGridIntoView(object grid, object item)
        {
            ((DataGrid)grid).ScrollIntoView(item);
        }
        /// <summary>
        /// Uses the non-generic ICollection, so any collection implementing it works, including
        /// ObservableCollection&lt;T&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object collection)
        {
            return ((ICollection)collection).Count;
        }
        /// <summary>
        /// Returns false when the element cannot take focus, for example when it is hidden,
        /// disabled or not focusable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusElement(object element)
        {
            return ((UIElement)element).Focus();
        }
        /// <summary>
        /// Reads AktualnaStronaNumer from an OtwartyDruk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAktualnaStronaNumer(object otwartyDruk)
        {
            return ((OtwartyDruk)otwartyDruk).AktualnaStronaNumer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRangeValue(object range)
        {
            return ((RangeBase)range).Value;
        }
        /// <summary>
        /// LargeChange is the step a ScrollBar uses for a page move. Adding it to GetRangeValue and
        /// passing the sum to SetRangeValue moves one page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRangeLargeChange(object range)
        {
            return ((RangeBase)range).LargeChange;
        }
        /// <summary>
        /// RangeBase coerces Value into Minimum to Maximum. For example, with Maximum 100, setting
        /// 120 leaves 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRangeValue(object range, double value)
        {
            ((RangeBase)range).Value = value;
        }
        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItem(object selector)
        {
            return ((Selector)selector).SelectedItem;
        }
        /// <summary>
        /// Reads LiczbaStron from a Druk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLiczbaStron(object druk)
        {
            return ((Druk)druk).LiczbaStron;
        }
        /// <summary>
        /// Returns the standard wait cursor, for use with SetOverrideCursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWaitCursor()
        {
            return Cursors.Wait;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSciezkaTymczasowa()
        {
            return Ustawienia.SciezkaTymczasowa;
        }
        /// <summary>
        /// Asks the FileLocker for a stream on a path; LockFileStream takes a FileStream, so the
        /// result must be one for that cast to succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileStream(object fileLocker, object path)
        {
            return ((FileLocker)fileLocker).GetFileStream((string)path);
        }
        /// <summary>
        /// Returns the static FileLocker instance that the other FileLocker helpers take as their
        /// first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileLockerInstance()
        {
            return FileLocker.Instancja;
        }
        /// <summary>
        /// File.SetAttributes replaces the whole attribute set instead of adding to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileAttributes(object path, FileAttributes attributes)
        {
            File.SetAttributes((string)path, attributes);
        }
        /// <summary>
        /// Passes a FileStream to FileLocker.LockFileStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LockFileStream(object fileLocker, object stream)
        {
            ((FileLocker)fileLocker).LockFileStream((FileStream)stream);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AplikacjeWykorzystujaceDruki GetAppId(object applicationInfo)
        {
            return ((ApplicationInfo)applicationInfo).AppId;
        }
        /// <summary>
        /// Calls StopMonitor on the provider whose event AddPackageNeedsToBeSavedHandler subscribes
        /// to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopMonitor(object provider)
        {
            ((PackageNeedsToBeSavedInfoProvider)provider).StopMonitor();
        }
        /// <summary>
        /// Calls Package.ToObject with two strings and returns its result untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PackageToObject(object first, object second)
        {
            return DrukProject.Entities.Package.Package.ToObject((string)first, (string)second);
        }
        /// <summary>
        /// A non-null cursor applies application-wide until reset; passing null restores the
        /// cursors set per element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOverrideCursor(object cursor)
        {
            Mouse.OverrideCursor = (Cursor)cursor;
        }
        /// <summary>
        /// Shows an error with an explicit caption, owned by the given window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowErrorWithCaption(object message, object caption, object owner)
        {
            WPFMessages.Error.Show((string)message, (string)caption, (Window)owner);
        }
        /// <summary>
        /// Close raises Closing first, and a handler there may cancel it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWindow(object window)
        {
            ((Window)window).Close();
        }
        /// <summary>
        /// Builds error text from the exception through ExceptionExtension.ErrorInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorInfo(object exception)
        {
            return ExceptionExtension.ErrorInfo((Exception)exception);
        }
        /// <summary>
        /// Releases locks through FileLocker.UnlockLockedFiles for the given path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnlockLockedFiles(object fileLocker, object path)
        {
            ((FileLocker)fileLocker).UnlockLockedFiles((string)path);
        }
        /// <summary>
        /// Returns the page's live Children collection; ClearElements can empty it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFixedPageChildren(object page)
        {
            return ((FixedPage)page).Children;
        }
        /// <summary>
        /// Removes every element from the collection in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearElements(object elements)
        {
            ((UIElementCollection)elements).Clear();
        }
        /// <summary>
        /// Advances an IEnumerator; false means it has passed the last item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }
        /// <summary>
        /// Reads the FixedDocument held by an IDrukowanieWspolne.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrukowanieDokument(object drukowanie)
        {
            return ((IDrukowanieWspolne)drukowanie).Dokument;
        }
        /// <summary>
        /// The document must be a FixedDocument, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDrukowanieDokument(object drukowanie, object dokument)
        {
            ((IDrukowanieWspolne)drukowanie).Dokument = (FixedDocument)dokument;
        }
        /// <summary>
        /// Reads ShouldFillEdeklaracjeReferenceNumber from an OtwartyDruk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShouldFillReferenceNumber(object otwartyDruk)
        {
            return ((OtwartyDruk)otwartyDruk).ShouldFillEdeklaracjeReferenceNumber;
        }
        /// <summary>
        /// Reads the Przyjeto flag from an IEdeklaracjeUpo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsUpoPrzyjeto(object upo)
        {
            return ((IEdeklaracjeUpo)upo).Przyjeto;
        }
        /// <summary>
        /// Reads DataWplyniecia from the same UPO interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetUpoDataWplyniecia(object upo)
        {
            return ((IEdeklaracjeUpo)upo).DataWplyniecia;
        }
        /// <summary>
        /// Returns the Status from DostawcaDrukow.SaveFormsData unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status SaveFormsData(object dostawca)
        {
            return ((DostawcaDrukow)dostawca).SaveFormsData();
        }
        /// <summary>
        /// Reads PathToExtractedPackage from a Package.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPathToExtractedPackage(object package)
        {
            return ((DrukProject.Entities.Package.Package)package).PathToExtractedPackage;
        }
        /// <summary>
        /// Reads PathToPackageFile from the same Package type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPathToPackageFile(object package)
        {
            return ((DrukProject.Entities.Package.Package)package).PathToPackageFile;
        }
    }
}
