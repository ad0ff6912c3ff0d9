/*
 * Static helpers that each take their arguments as object, cast them to one concrete type and do a
 * single read, write or call, so callers hold only object references until the helper runs. The
 * work falls into a few groups: the free-version daily save limit (settings plus a counter and
 * date kept on ObslugaRejestru); saving a package and locking its file through FileLocker; WPF
 * layout, focus and tree access; dictionary (Slownik) lookups through an NHibernate session; the
 * sumator popup; and update and activation checks. None of the helpers keeps state of its own; all
 * state lives in the objects passed in. A wrong argument type throws InvalidCastException, and a
 * null argument reaching an instance member throws NullReferenceException.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using ApplicationUpdateChecker.Entities;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Saving;
using DostawcaDrukowProject.Tools;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.Kontrolki.TabPages;
using BraneTor.Rejestr;
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Controls;
using BraneTorSharedResources.Controls.Slownik.Events;
using BraneTorSumator.Entities;
using BraneTorSumator.Views;
using DrukProject.Property;
using FileLockerProject;
using Nordazo.AktywacjaAplikacji;
using NHibernate;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the setting that switches the free-version daily save limit on; the limit value
        /// itself comes from GetMaxDziennaLiczbaZapisow, and any comparison with the stored count
        /// is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetMaxDziennaLiczbaZapisowWlaczana()
        {
            return UstawieniaProgram.MaxDziennaLiczbaZapisowWersjaDarmowaWlaczana;
        }
        /// <summary>
        /// Sets the WasSaved flag on the package object, so the caller records the outcome of a
        /// save on the package itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPackageWasSaved(object package, bool wasSaved)
        {
            ((DrukProject.Entities.Package.Package) package).WasSaved = wasSaved;
        }
        /// <summary>
        /// Reads the save counter kept by the registry handler; SetLiczbaZapisowWRejestrze writes
        /// the same property back, so a caller can read, increment and store it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLiczbaZapisowZRejestru(object obslugaRejestru)
        {
            return ((ObslugaRejestru) obslugaRejestru).ZaszyfrowanaLiczba1;
        }
        /// <summary>
        /// Returns the configured number of saves allowed per day in the free version; it does not
        /// check whether the limit is switched on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxDziennaLiczbaZapisow()
        {
            return UstawieniaProgram.MaxDziennaLiczbaZapisowWersjaDarmowa;
        }
        /// <summary>
        /// Stores the save count on the registry handler; pairs with SetDataZapisuWRejestrze, which
        /// records the date that count belongs to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLiczbaZapisowWRejestrze(object obslugaRejestru, int liczbaZapisow)
        {
            ((ObslugaRejestru) obslugaRejestru).ZaszyfrowanaLiczba1 = liczbaZapisow;
        }
        /// <summary>
        /// Stores the date of the last counted save, which lets a caller tell whether a stored
        /// count belongs to the current day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataZapisuWRejestrze(object obslugaRejestru, DateTime dataZapisu)
        {
            ((ObslugaRejestru) obslugaRejestru).ZaszyfrowanaData = dataZapisu;
        }
        /// <summary>
        /// Returns the message text shown when saving is blocked by the limit; it is a format
        /// string that FormatString can fill in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBladOgraniczenieZapisu()
        {
            return Nordazo.AktywacjaAplikacji.Texts.Errors.BladOgraniczenieZapisu;
        }
        /// <summary>
        /// Calls String.Format with a single argument, so only the placeholder {0} may appear:
        /// "Limit: {0}" with 3 gives "Limit: 3", while a {1} throws FormatException and a null
        /// format throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object argument)
        {
            return String.Format((string) format, argument);
        }
        /// <summary>
        /// Forwards to the IPackageSaver, passing the two flags through in the same order, and
        /// returns its status unchanged; the saver needs the forms provider cast to
        /// ICalculationsFormsProvider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StatusOperacji.Status SavePackageWithSaver(object saver, object package, object formsProvider, bool first, bool second)
        {
            return ((IPackageSaver) saver).SavePackage((DrukProject.Entities.Package.Package) package, (ICalculationsFormsProvider) formsProvider, first, second);
        }
        /// <summary>
        /// Delegates to DrukProgramMechanizmy with the text and its replacement string; the
        /// replacement rule is defined there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveSpecialCharacters(object text, object replacement)
        {
            return DrukProgramMechanizmy.RemoveSpecialCharacters((string) text, (string) replacement);
        }
        /// <summary>
        /// Culture-sensitive String.Compare returning negative, zero or positive; null sorts before
        /// any string, so Compare(null, "a") is negative and two nulls give zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareStrings(object first, object second)
        {
            return String.Compare((string) first, (string) second);
        }
        /// <summary>
        /// Gets the stream the FileLocker holds for this path; the locker owns that stream and its
        /// lock state, and this helper only passes the path through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLockedFileStream(object fileLocker, object path)
        {
            return ((FileLocker) fileLocker).GetFileStream((string) path);
        }
        /// <summary>
        /// Closes the stream, which also disposes it; a stream closed this way cannot be read or
        /// written again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((Stream) stream).Close();
        }
        /// <summary>
        /// Sets the package's file path from a string, so later saves and lock calls can refer to
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPathToPackageFile(object package, object path)
        {
            ((DrukProject.Entities.Package.Package) package).PathToPackageFile = (string) path;
        }
        /// <summary>
        /// Returns the error text for a form that could not be saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBladDrukNieZostalZapisany()
        {
            return BraneTor.Teksty.Bledy.Inne.BladDrukNieZostalZapisany;
        }
        /// <summary>
        /// Asks the FileLocker to release its lock on the path and returns its bool result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnlockFileStream(object fileLocker, object path)
        {
            return ((FileLocker) fileLocker).UnlockFileStream((string) path);
        }
        /// <summary>
        /// Opens and locks the path through the FileLocker with the given mode, access and share
        /// flags; FileShare controls whether other handles may open the same file while the lock is
        /// held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LockFileStream(object fileLocker, object path, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            return ((FileLocker) fileLocker).LockFileStream((string) path, fileMode, fileAccess, fileShare);
        }
        /// <summary>
        /// File.GetAttributes throws FileNotFoundException for a missing file; the result is a flag
        /// set, so a read-only check must test the ReadOnly bit and not compare the value for
        /// equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FileAttributes GetFileAttributes(object path)
        {
            return File.GetAttributes((string) path);
        }
        /// <summary>
        /// Shows the question dialog owned by the given window and returns its answer as object, so
        /// the caller casts it to the answer type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ShowQuestion(object text, object owner)
        {
            return Question.Show((string) text, (Window) owner);
        }
        /// <summary>
        /// Lets the DostawcaDrukow resume the calculations it had suspended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeDostawcaCalculations(object dostawcaDrukow)
        {
            ((DostawcaDrukow) dostawcaDrukow).ResumeCalculations();
        }
        /// <summary>
        /// Selects all text in any TextBoxBase, so both TextBox and RichTextBox are accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectAllText(object textBox)
        {
            ((TextBoxBase) textBox).SelectAll();
        }
        /// <summary>
        /// Walks the visual tree, unlike GetParentElement, which returns the logical Parent;
        /// elements created by a template often have a visual parent but a null logical one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVisualParent(object element)
        {
            return VisualTreeHelper.GetParent((DependencyObject) element);
        }
        /// <summary>
        /// True when the element or any of its descendants has keyboard focus, not only the element
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsKeyboardFocusWithin(object element)
        {
            return ((UIElement) element).IsKeyboardFocusWithin;
        }
        /// <summary>
        /// Returns false when focus could not be given, for example when the element is not
        /// focusable or not visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusElement(object element)
        {
            return ((UIElement) element).Focus();
        }
        /// <summary>
        /// Reads the path from the update information.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAktualizacjaSciezka(object aktualizacjaInfo)
        {
            return ((AktualizacjaInfo) aktualizacjaInfo).Sciezka;
        }
        /// <summary>
        /// Removes leading and trailing white space; inner spaces stay, so "  a b  " becomes "a b".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }
        /// <summary>
        /// Reads the version number of the available update; CompareVersions expects it to be a
        /// Version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAktualizacjaNumerWersji(object aktualizacjaInfo)
        {
            return ((AktualizacjaInfo) aktualizacjaInfo).NumerWersji;
        }
        /// <summary>
        /// Returns the running application's version for comparison with the update's version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAktualnaWersja()
        {
            return AktualizacjaAplikacji.AktualnaWersja;
        }
        /// <summary>
        /// Version.CompareTo compares component by component numerically, so 1.2 against 1.10 is
        /// negative although "1.2" sorts after "1.10" as text; a null other version gives a
        /// positive result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareVersions(object version, object otherVersion)
        {
            return ((Version) version).CompareTo((Version) otherVersion);
        }
        /// <summary>
        /// The four link getters below return configured values from UstawieniaProgram as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkSgk()
        {
            return UstawieniaProgram.LinkSgk;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkCzasopisma()
        {
            return UstawieniaProgram.LinkCzasopisma;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkGazeta()
        {
            return UstawieniaProgram.LinkGazeta;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkForum()
        {
            return UstawieniaProgram.LinkForum;
        }
        /// <summary>
        /// The parameter passed with the executed command; null when the command was run without
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandParameter(object eventArgs)
        {
            return ((ExecutedRoutedEventArgs) eventArgs).Parameter;
        }
        /// <summary>
        /// Ordinal, case-sensitive string equality; a null first argument throws
        /// NullReferenceException, while a null second argument just returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object text, object otherText)
        {
            return ((string)text).Equals((string)otherText);
        }
        /// <summary>
        /// Current value of a slider or scroll bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRangeValue(object range)
        {
            return ((RangeBase) range).Value;
        }
        /// <summary>
        /// The step a RangeBase moves on a page click; it is used together with GetRangeValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRangeLargeChange(object range)
        {
            return ((RangeBase) range).LargeChange;
        }
        /// <summary>
        /// Replaces the whole TextBlock text, dropping any Inlines it had.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBlockText(object textBlock, object text)
        {
            ((TextBlock) textBlock).Text = (string) text;
        }
        /// <summary>
        /// Value comparison of two Guids; ZnajdzUiElementByGuid and GetKontrolkaByGuid take the
        /// Guid as a string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GuidEquals(Guid guid, Guid otherGuid)
        {
            return guid == otherGuid;
        }
        /// <summary>
        /// Accepts any Control, whereas GetKodSlownika and GetDomyslnyKodSlownika need a TextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RodzajSlownika GetRodzajSlownika(object control)
        {
            return TextBoxExtension.GetRodzajSlownika((Control) control);
        }
        /// <summary>
        /// Logical parent; null for a root element and for elements created by a template.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentElement(object element)
        {
            return ((FrameworkElement) element).Parent;
        }
        /// <summary>
        /// Stores the control id on the dictionary control; GetSlownikIdKontrolka reads it back,
        /// which lets a handler find which form control opened the dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSlownikIdKontrolka(object slownik, object idKontrolka)
        {
            ((BraneTorSharedResources.Controls.Slownik.Controls.Slownik) slownik).IdKontrolka = (string) idKontrolka;
        }
        /// <summary>
        /// Gets a session from the NHibernate session manager; GetDictionary needs it as its first
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSession(object sessionManager)
        {
            return ((NHibernateSessionManager) sessionManager).GetSession();
        }
        /// <summary>
        /// Loads a dictionary by its numeric id through the given session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDictionary(object session, int dictionaryId)
        {
            return BazaKontrahentowProject.Entities.Slownik.GetDictionary((ISession) session, dictionaryId);
        }
        /// <summary>
        /// The three getters below read Key, Value and UserValue from the database-side
        /// DictionaryValue; SetSlownikItem takes a different DictionaryValue type from the shared
        /// controls library, so one cannot be passed in place of the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDictionaryValueKey(object dictionaryValue)
        {
            return ((BazaKontrahentowProject.Entities.DictionaryValue) dictionaryValue).Key;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDictionaryValueValue(object dictionaryValue)
        {
            return ((BazaKontrahentowProject.Entities.DictionaryValue) dictionaryValue).Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDictionaryValueUserValue(object dictionaryValue)
        {
            return ((BazaKontrahentowProject.Entities.DictionaryValue) dictionaryValue).UserValue;
        }
        /// <summary>
        /// Sets the text the dictionary control searches for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSlownikSearchedText(object slownik, object searchedText)
        {
            ((BraneTorSharedResources.Controls.Slownik.Controls.Slownik) slownik).SearchedText = (string) searchedText;
        }
        /// <summary>
        /// Reads HeaderName from the database Slownik entity, not from the Slownik control used by
        /// SetSlownikIdKontrolka and SetSlownikSearchedText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSlownikHeaderName(object slownik)
        {
            return ((BazaKontrahentowProject.Entities.Slownik) slownik).HeaderName;
        }
        /// <summary>
        /// Attached dictionary code of a TextBox; GetDomyslnyKodSlownika reads the default one,
        /// which lets a caller fall back when no code is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKodSlownika(object textBox)
        {
            return TextBoxExtension.GetKodSlownika((TextBox) textBox);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDomyslnyKodSlownika(object textBox)
        {
            return TextBoxExtension.GetDomyslnyKodSlownika((TextBox) textBox);
        }
        /// <summary>
        /// Passes the item to the dictionary control; it must be the shared-controls
        /// DictionaryValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSlownikItem(object slownik, object dictionaryValue)
        {
            ((BraneTorSharedResources.Controls.Slownik.Controls.Slownik) slownik).SetItem((BraneTorSharedResources.Controls.Slownik.Entities.DictionaryValue) dictionaryValue);
        }
        /// <summary>
        /// Adds the handler without removing any earlier one, so calling this twice with the same
        /// handler makes it run twice per click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object button, object handler)
        {
            ((ButtonBase) button).Click += (RoutedEventHandler) handler;
        }
        /// <summary>
        /// Adds a button to the message parameters before the message window is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConfigurableButton(object messageParameters, object button)
        {
            ((MessageParameters) messageParameters).AddButton((Button) button);
        }
        /// <summary>
        /// Width and Height set a requested size; ActualWidth and ActualHeight report the laid-out
        /// size and stay at zero until a layout pass has run, which UpdateElementLayout forces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetElementWidth(object element, double width)
        {
            ((FrameworkElement) element).Width = width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetElementActualHeight(object element)
        {
            return ((FrameworkElement) element).ActualHeight;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetElementHeight(object element, double height)
        {
            ((FrameworkElement) element).Height = height;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetElementActualWidth(object element)
        {
            return ((FrameworkElement) element).ActualWidth;
        }
        /// <summary>
        /// Reads the sumator result stored on the form control; FillSumatorCollection takes it
        /// together with the control text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKontrolkaSumatorResult(object kontrolka)
        {
            return ((DrukProject.Entities.KontrolkaBase) kontrolka).SumatorResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKontrolkaText(object kontrolka)
        {
            return ((DrukProject.Entities.KontrolkaBase) kontrolka).Text;
        }
        /// <summary>
        /// Fills the sumator control from the result and the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSumatorCollection(object sumatorControl, object sumatorResult, object text)
        {
            ((SumatorControl) sumatorControl).FillCollection((SumatorResult) sumatorResult, (string) text);
        }
        /// <summary>
        /// Descriptive name of the form control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNazwaOpisowa(object kontrolka)
        {
            return ((DrukProject.Kontrolka) kontrolka).NazwaOpisowa;
        }
        /// <summary>
        /// Requested width, which is NaN when Width was left at Auto; GetElementActualWidth gives
        /// the rendered size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetElementWidth(object element)
        {
            return ((FrameworkElement) element).Width;
        }
        /// <summary>
        /// Delegates the sumator window layout to SumatorHelper, passing this window, the requested
        /// width and the sumator control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SumatorPrepareWindow(object messageWindow, object control, object messageParameters, object oknoGlowne, double windowWidth, object sumatorControl)
        {
            SumatorHelper.SumatorPrepareWindow((MessageWindow) messageWindow, (Control) control, (MessageParameters) messageParameters, (OknoGlowneAplikacja) oknoGlowne, windowWidth, (SumatorControl) sumatorControl);
        }
        /// <summary>
        /// Drops the partial results that are empty from the sumator result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveEmptyPartialResults(object sumatorResult)
        {
            ((SumatorResult) sumatorResult).RemoveEmptyPartialResults();
        }
        /// <summary>
        /// Searches the canvas for the UI element whose guid matches the string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ZnajdzUiElementByGuid(object canvas, object guid)
        {
            return KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid((Canvas) canvas, (string) guid);
        }
        /// <summary>
        /// Result currently held by the sumator control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSumatorControlResult(object sumatorControl)
        {
            return ((SumatorControl) sumatorControl).SumatorResult;
        }
        /// <summary>
        /// Replaces the TextBox text, which raises TextChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxText(object textBox, object text)
        {
            ((TextBox) textBox).Text = (string) text;
        }
        /// <summary>
        /// Passes the control to the open form without casting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateOtwartyDrukControl(object otwartyDruk, object control)
        {
            ((OtwartyDruk) otwartyDruk).UpdateControl(control);
        }
        /// <summary>
        /// Asks the open form to move focus to its main scroll viewer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GlowneOknoScrollViewerUstawFocus(object otwartyDruk)
        {
            ((OtwartyDruk) otwartyDruk).GlowneOknoScrollViewerUstawFocus();
        }
        /// <summary>
        /// FindResource searches the element, its ancestors, then application resources, and throws
        /// ResourceReferenceKeyNotFoundException if the key is not found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindElementResource(object element, object resourceKey)
        {
            return ((FrameworkElement) element).FindResource(resourceKey);
        }
        /// <summary>
        /// Canvas.Left is NaN when it was never set, so a caller that adds an offset must check for
        /// NaN first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCanvasLeft(object element)
        {
            return Canvas.GetLeft((UIElement) element);
        }
        /// <summary>
        /// The canvas uses Bottom only when Top is NaN; on an element that has Top set, this value
        /// has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCanvasBottom(object element, double bottom)
        {
            Canvas.SetBottom((UIElement) element, bottom);
        }
        /// <summary>
        /// Visibility is one of three states; Hidden still takes layout space, Collapsed does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Visibility GetElementVisibility(object element)
        {
            return ((UIElement) element).Visibility;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsMouseOver(object element)
        {
            return ((UIElement)element).IsMouseOver;
        }
        /// <summary>
        /// double.Parse uses the current culture, so "1,5" and "1.5" parse differently depending on
        /// the locale; null throws ArgumentNullException and bad text throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ParseDouble(object text)
        {
            return double.Parse((string) text);
        }
        /// <summary>
        /// Like GetCanvasLeft, this returns NaN when Top is unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCanvasTop(object element)
        {
            return Canvas.GetTop((UIElement) element);
        }
        /// <summary>
        /// Looks up a form control by its guid string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKontrolkaByGuid(object druk, object guid)
        {
            return ((DrukProject.Druk) druk).KontrolkaByGuid((string) guid);
        }
        /// <summary>
        /// Dictionary code carried by the set-dictionary event; SetKodSlownika writes such a code
        /// onto a TextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventKodSlownika(object eventArgs)
        {
            return ((SetControlDictionaryEventArgs) eventArgs).KodSlownika;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKodSlownika(object textBox, object kodSlownika)
        {
            TextBoxExtension.SetKodSlownika((TextBox) textBox, (string) kodSlownika);
        }
        /// <summary>
        /// How the form control displays its dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SposobyWyswietlaniaSlownika GetSposobWyswietlaniaSlownika(object kontrolka)
        {
            return ((DrukProject.Kontrolka) kontrolka).SposobWyswietlaniaSlownika;
        }
        /// <summary>
        /// Mouse.Capture returns true on success; passing null releases the current capture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CaptureMouseOn(object element)
        {
            return Mouse.Capture((IInputElement) element);
        }
        /// <summary>
        /// Tag of the element, returned uncast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementTag(object element)
        {
            return ((FrameworkElement) element).Tag;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSlownikIdKontrolka(object slownik)
        {
            return ((BraneTorSharedResources.Controls.Slownik.Controls.Slownik) slownik).IdKontrolka;
        }
        /// <summary>
        /// Control id of the multiple-choice list box, matching the id kept on the Slownik control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMultipleChoiceListIdKontrolka(object listBox)
        {
            return ((MultipleChoiceListBox) listBox).IdKontrolka;
        }
        /// <summary>
        /// Hides the multiple-choice list through the shared helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MultipleChoiceListHide(object listBox)
        {
            DostawcaDrukowProject.Tools.MultipleChoiceListMethods.MultipleChoiceListHide((MultipleChoiceListBox) listBox);
        }
        /// <summary>
        /// Kind of the closeable tab.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RodzajZakladki GetRodzajZakladki(object tabItem)
        {
            return ((BraneTorCloseableTabItem) tabItem).RodzajZakladki;
        }
        /// <summary>
        /// Converts a point into the coordinate space of another element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point TranslateElementPoint(object element, Point point, object relativeTo)
        {
            return ((UIElement) element).TranslatePoint(point, (UIElement) relativeTo);
        }
        /// <summary>
        /// Forces an immediate layout pass, so ActualWidth, ActualHeight and TranslatePoint reflect
        /// changes made just before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateElementLayout(object element)
        {
            ((UIElement) element).UpdateLayout();
        }
        /// <summary>
        /// Null when nothing is selected; GetItemWartosc then expects a MyItemStringDecimal item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItem(object selector)
        {
            return ((Selector) selector).SelectedItem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetItemWartosc(object item)
        {
            return ((DrukProject.Kontrolki.MyItemStringDecimal) item).Wartosc;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComboBoxText(object comboBox)
        {
            return ((ComboBox) comboBox).Text;
        }
        /// <summary>
        /// Bool from the activation object telling whether activation data can be written to the
        /// registry; the next getter returns the error text for the missing administrator rights
        /// case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MogeZapisacInformacjeAktywacjaDoRejestru(object aktywacja)
        {
            return ((Nordazo.AktywacjaAplikacji.AktywacjaAplikacji) aktywacja).MogeZapisacInformacjeAktywacjaDoRejestru();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAktywacjaRejestrBrakUprawnienAdministratora()
        {
            return Nordazo.AktywacjaAplikacji.Texts.Errors.AktywacjaRejestrBrakUprawnienAdministratora;
        }
        /// <summary>
        /// Question text asking whether to save changes before licence activation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPytanieZapisacZmianyPrzedAktywacja()
        {
            return BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedAktywacjaLicencji;
        }
        /// <summary>
        /// Same dialog as ShowQuestion with an extra bool option forwarded to Question.Show.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ShowQuestionWithOption(object text, bool option, object owner)
        {
            return Question.Show((string) text, option, (Window) owner);
        }
    }
}
