/*
 * Clears stored form data for either the currently shown form or every form in the open package,
 * and provides a long set of static helpers that forward to framework, file-system, dialog and
 * library calls. The two clearing methods share the window's AktualnyDruk, AktualnyPakiet and
 * DostawcaDrukow members, and each sends form data, additional-information entries and
 * external-attachment entries to the provider in that order. Most helpers take plain object
 * arguments and cast them to the concrete type before forwarding, so an argument of the wrong type
 * fails at the cast with an InvalidCastException rather than at compile time.
 */
namespace BraneTor.Okna
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Threading;
	using ApplicationUpdateChecker.Interfaces;
	using DostawcaDrukowProject.Entities;
	using DostawcaDrukowProject.FormsManager.Reload;
	using DostawcaDrukowProject.Interfaces;
	using DostawcaDrukowProject.Saving;
	using DostawcaDrukowProject.Tools;
	using DrukProject.Entities.Package;
	using DrukProject.Enums;
	using FileLockerProject;
	using Nordazo.AktywacjaAplikacji;
	using KonfiguracjaUzytkownikaProjekt;
	using WPFMessages.Entities;

	public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, ApplicationUpdateChecker.Interfaces.IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Both explicit Dispatcher implementations return this window's own Dispatcher, so code
		/// holding the window through either interface marshals work onto the same UI thread.
		/// </summary>
		Dispatcher IAktualizacjaCheckWindow.Dispatcher => this.Dispatcher;

		Dispatcher IActivationProcessWatcher.Dispatcher => this.Dispatcher;

		/// <summary>
		/// Works only on the form whose identifier is AktualnyDruk.IdentyfikatorDruku. Each
		/// clearing call receives a one-element list, and GetPackageForm is looked up separately
		/// for the two entry-clearing calls.
		/// </summary>
		private void ClearActiveFormData()
		{
			DostawcaDrukow.DrukDaneWyczysc(AktualnyDruk.IdentyfikatorDruku);
			DostawcaDrukow.AdditionalInformationEntriesClear(new List<PackageForm> { AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku) });
			DostawcaDrukow.ExternalAttachmentsInformationEntriesClear(new List<PackageForm> { AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku) });
		}

		/// <summary>
		/// Clears the same three kinds of data as ClearActiveFormData, but for every form in the
		/// package, passing them in batches rather than one call per form.
		/// </summary>
		private void ClearAllFormsData()
		{
			IEnumerable<PackageForm> forms = AktualnyPakiet.GetPackageForms();
			// A null or empty form set returns before any provider call, so the provider is never
			// handed empty lists.
			if (forms == null || !forms.Any())
			{
				return;
			}

			// Only the form Ids go to the data-clearing call, while the entry-clearing calls need
			// whole PackageForm objects. The sequence is enumerated again for each of the three
			// calls.
			DostawcaDrukow.DrukiDaneWyczysc(forms.Select(form => form.Id).ToList());
			DostawcaDrukow.AdditionalInformationEntriesClear(forms.ToList());
			DostawcaDrukow.ExternalAttachmentsInformationEntriesClear(forms.ToList());
		}

		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		internal static object GetMethodFromHandle(RuntimeMethodHandle handle)
		{
			return MethodBase.GetMethodFromHandle(handle);
		}

		/// <summary>
		/// The provider must be a DostawcaDrukow; the flag is written straight onto that instance.
		/// </summary>
		internal static void SetTrwaZamykanieOknaProgramu(object dostawca, bool value)
		{
			((DostawcaDrukow)dostawca).TrwaZamykanieOknaProgramu = value;
		}

		/// <summary>
		/// Uses string's value inequality, not reference inequality. For example, two nulls give
		/// false, while null and "" give true.
		/// </summary>
		internal static bool StringsDiffer(object first, object second)
		{
			return (string)first != (string)second;
		}

		internal static object CreateParameterExpression(Type type, object name)
		{
			// Builds a named parameter node of the given type, which CreatePropertyExpression can
			// then use as its instance expression.
			return System.Linq.Expressions.Expression.Parameter(type, (string)name);
		}

		internal static object CreatePropertyExpression(object expression, object propertyAccessor)
		{
			// The second argument must be a property accessor MethodInfo (for example a getter),
			// not a PropertyInfo, because that is the overload this cast selects.
			return System.Linq.Expressions.Expression.Property((System.Linq.Expressions.Expression)expression, (MethodInfo)propertyAccessor);
		}

		/// <summary>
		/// The handler is invoked without a null check, so a null handler throws
		/// NullReferenceException and callers must check for subscribers first.
		/// </summary>
		internal static void InvokePropertyChanged(object handler, object sender, object args)
		{
			((PropertyChangedEventHandler)handler).Invoke(sender, (PropertyChangedEventArgs)args);
		}

		internal static AplikacjeWykorzystujaceDruki GetAppId(object applicationInfo)
		{
			// GetAppId, GetAppVersion and GetAppName each read one property from the same
			// ApplicationInfo object.
			return ((DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo)applicationInfo).AppId;
		}

		internal static object GetAppVersion(object applicationInfo)
		{
			return ((DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo)applicationInfo).AppVersion;
		}

		internal static object GetAppName(object applicationInfo)
		{
			return ((DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo)applicationInfo).AppName;
		}

		internal static object GetAssemblyLocation(object assembly)
		{
			return ((Assembly)assembly).Location;
		}

		internal static object GetAssemblyOfType(Type type)
		{
			return Assembly.GetAssembly(type);
		}

		internal static object GetDefaultSettings()
		{
			return BraneTor.Properties.Settings.Default;
		}

		internal static object GetNazwaCultureInfo()
		{
			return WzoryDrukowUstawienia.Ustawienia.NazwaCultureInfo;
		}

		internal static void ShowError(object message, object owner)
		{
			WPFMessages.Error.Show((string)message, (Window)owner);
		}

		/// <summary>
		/// The boolean is passed unchanged to OdczytajAktywacjaInfo on the activation object.
		/// </summary>
		internal static object OdczytajAktywacjaInfo(object aktywacja, bool value)
		{
			return ((Nordazo.AktywacjaAplikacji.AktywacjaAplikacji)aktywacja).OdczytajAktywacjaInfo(value);
		}

		internal static object GetKonfiguracjaBazyDanych(object konfiguracja)
		{
			return ((KonfiguracjaUzytkownika)konfiguracja).KonfiguracjaBazyDanych;
		}

		internal static object GetOstatnioZapisywanyOtwieranyKatalog(object konfiguracja)
		{
			return ((KonfiguracjaUzytkownika)konfiguracja).OstatnioZapisywanyOtwieranyKatalog;
		}

		internal static bool CzyZarejestrowacOstatnioZapisanyOtwartyKatalog(object katalog)
		{
			return KonfiguracjaUzytkownika.CzyZarejestrowacOstatnioZapisanyOtwartyKatalog((string)katalog);
		}

		internal static double GetMinimum(object range)
		{
			// GetMinimum and GetMaximum read the bounds of any RangeBase control, such as a
			// Slider.
			return ((RangeBase)range).Minimum;
		}

		internal static double GetOstatniaSkalaPowiekszenia(object konfiguracja)
		{
			return ((KonfiguracjaUzytkownika)konfiguracja).OstatniaSkalaPowiekszenia;
		}

		internal static double GetMaximum(object range)
		{
			return ((RangeBase)range).Maximum;
		}

		/// <summary>
		/// Writes the zoom into the shared-resources Settings instance passed in, which is a
		/// different settings class from the one GetDefaultSettings returns.
		/// </summary>
		internal static void SetZoom(object settings, double zoom)
		{
			((BraneTorSharedResources.Properties.Settings)settings).Zoom = zoom;
		}

		internal static void ShowErrorWithTitle(object message, object title, object owner)
		{
			WPFMessages.Error.Show((string)message, (string)title, (Window)owner);
		}

		internal static object GetCurrentApplication()
		{
			return Application.Current;
		}

		/// <summary>
		/// Application.Shutdown ends the whole WPF application, not only this window.
		/// </summary>
		internal static void ShutdownApplication(object application)
		{
			((Application)application).Shutdown();
		}

		internal static object GetFolderPath(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		internal static object CombinePaths(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}

		internal static bool DirectoryExists(object path)
		{
			return Directory.Exists((string)path);
		}

		internal static object CreateDirectory(object path)
		{
			// Directory.CreateDirectory returns a DirectoryInfo and does not fail when the
			// directory already exists.
			return Directory.CreateDirectory((string)path);
		}

		internal static void SubscribePackageNeedsToBeSaved(object provider, object handler)
		{
			((PackageNeedsToBeSavedInfoProvider)provider).PacakgeNeedsToBeSaved += (EventHandler)handler;
		}

		internal static object GetAccountManagerInstance()
		{
			return BraneTor.ApplicationLogin.AccountManager.Instance;
		}

		internal static bool CzyAplikacjaJestKomercyjnaAktywna(object info)
		{
			return ((Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)info).AplikacjaJestKomercyjnaAktywna;
		}

		internal static bool AssembliesDiffer(object first, object second)
		{
			// Uses Assembly's inequality operator on the two cast values.
			return (Assembly)first != (Assembly)second;
		}

		internal static object GetAssemblyVersion(object element)
		{
			return ((AssemblyInfoProject.AssemblyInfoElement)element).AssemblyVersion;
		}

		internal static object GetMainWindow(object application)
		{
			return ((Application)application).MainWindow;
		}

		internal static void SetMessageOwnerWindow(object parameters, object owner)
		{
			((MessageParameters)parameters).OwnerWindow = (Window)owner;
		}

		internal static void SetMessageTitle(object parameters, object title)
		{
			((MessageParameters)parameters).Title = (string)title;
		}

		internal static void SetContent(object control, object content)
		{
			((ContentControl)control).Content = content;
		}

		internal static object GetDrukRozszerzenieOpis()
		{
			return WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenieOpis;
		}

		internal static object GetDrukRozszerzenie()
		{
			return WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie;
		}

		internal static object ConcatStrings(object values)
		{
			// The argument must be a string array. Null entries inside it count as empty strings.
			return string.Concat((string[])values);
		}

		internal static void SetDialogFilter(object dialog, object filter)
		{
			((System.Windows.Forms.FileDialog)dialog).Filter = (string)filter;
		}

		internal static bool IsNullOrEmpty(object value)
		{
			return string.IsNullOrEmpty((string)value);
		}

		internal static void SetDialogInitialDirectory(object dialog, object directory)
		{
			((System.Windows.Forms.FileDialog)dialog).InitialDirectory = (string)directory;
		}

		internal static System.Windows.Forms.DialogResult ShowFileDialog(object dialog)
		{
			// Blocks until the user closes the dialog, then returns its DialogResult.
			// GetDialogFileName reads the chosen path afterwards.
			return ((System.Windows.Forms.CommonDialog)dialog).ShowDialog();
		}

		internal static object GetDialogFileName(object dialog)
		{
			return ((System.Windows.Forms.FileDialog)dialog).FileName;
		}

		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		internal static object GetFileLocker()
		{
			return FileLocker.Instancja;
		}

		/// <summary>
		/// The stream must be a FileStream and is passed to the shared FileLocker.Instancja-style
		/// instance given as the first argument.
		/// </summary>
		internal static void LockFileStream(object locker, object stream)
		{
			((FileLocker)locker).LockFileStream((FileStream)stream);
		}

		internal static void SetFileAttributes(object path, System.IO.FileAttributes attributes)
		{
			// File.SetAttributes replaces the whole attribute set of the file rather than adding
			// to it.
			System.IO.File.SetAttributes((string)path, attributes);
		}

		internal static bool FileHasNewFormat(object path)
		{
			return Nordazo.PackageConverter.Converter.FileHasNewFormat((string)path);
		}

		internal static object GetErrorFileFormatAfterConversion()
		{
			return BraneTor.Teksty.PackageForms.ErrorFileFormatAfterConversion;
		}

		internal static object GetQuestionFormNeedToBeConverted()
		{
			return BraneTor.Teksty.PackageForms.QuestionFormNeedToBeConverted;
		}

		internal static WPFMessages.Enums.ResponseEnum GetResponseEnum(object response)
		{
			return ((Response)response).ResponseEnum;
		}

		internal static object GetRozszerzeniePlikNordazo()
		{
			return WzoryDrukowUstawienia.Ustawienia.RozszerzeniePlikNordazo;
		}

		internal static object GetPackageConfigFile()
		{
			return WzoryDrukowUstawienia.Ustawienia.PackageConfigFile;
		}

		internal static void DodajDoOstatnioOtwartych(object package, object cloudInfo)
		{
			BraneTor.OstatnioOtwarte.OstatnioOtwarteDruki.Dodaj((DrukProject.Entities.Package.Package)package, (BraneTorCloudStorage.Entities.PackageCloudInfo)cloudInfo);
		}

		internal static object GetPathToPackageFile(object package)
		{
			return ((DrukProject.Entities.Package.Package)package).PathToPackageFile;
		}

		internal static void SetOverrideCursor(object cursor)
		{
			// Setting null clears the override and returns the mouse to each element's own cursor.
			Mouse.OverrideCursor = (Cursor)cursor;
		}

		internal static object GetSciezka(object openParams)
		{
			return ((BraneTor.Entities.PackageOpenParams)openParams).Sciezka;
		}

		internal static void SetSciezka(object openParams, object sciezka)
		{
			((BraneTor.Entities.PackageOpenParams)openParams).Sciezka = (string)sciezka;
		}

		internal static bool IsNullOrWhiteSpace(object value)
		{
			// Unlike IsNullOrEmpty above, this also treats strings made only of whitespace, such
			// as "  ", as empty.
			return string.IsNullOrWhiteSpace((string)value);
		}

		internal static bool GetOpeningFromCloud(object openParams)
		{
			return ((BraneTor.Entities.PackageOpenParams)openParams).OpeningFromCloud;
		}

		internal static bool CheckIfFileIsOpenedAndShowWindow(object path, bool first, bool second, object cloudInfo)
		{
			// Forwards the path, both flags in the same order, and the cloud info to
			// OpenedFileDetector, and returns its boolean result.
			return OpenedFileDetector.CheckIfFileIsOpenedAndShowWindow((string)path, first, second, (BraneTorCloudStorage.Entities.PackageCloudInfo)cloudInfo);
		}

		internal static object GetDirectoryName(object path)
		{
			// Path.GetDirectoryName returns null for a root path such as "C:\".
			return Path.GetDirectoryName((string)path);
		}

		internal static bool GetDeletePackageFile(object openParams)
		{
			return ((BraneTor.Entities.PackageOpenParams)openParams).DeletePackageFile;
		}

		internal static Guid NewGuid()
		{
			return Guid.NewGuid();
		}

		internal static object GetSciezkaTymczasowa()
		{
			return WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa;
		}

		internal static StatusOperacji.Status WypakujPakiet(object pakowanie, object source, object destination)
		{
			// Extracts from the source path into the destination path and returns the packer's
			// status instead of throwing through this wrapper.
			return ((WzoryDrukowPakowanie.Pakowanie)pakowanie).Wypakuj((string)source, (string)destination);
		}

		internal static bool GetTryingToOpenRecentlyConvertedFile(object openParams)
		{
			return ((BraneTor.Entities.PackageOpenParams)openParams).TryingToOpenRecentlyConvertedFile;
		}

		internal static void UnsubscribePackageFormsCollectionHasChanged(object package, object handler)
		{
			((DrukProject.Entities.Package.Package)package).PackageFormsCollectionHasChanged -= (NotifyCollectionChangedEventHandler)handler;
		}

		internal static object GetWebServiceConnectionProxy()
		{
			// Returns the proxy's shared Instance, so every caller gets the same object.
			return WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance;
		}
	}
}
