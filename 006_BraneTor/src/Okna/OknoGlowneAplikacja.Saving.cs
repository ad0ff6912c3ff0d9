/*
 * Saves the open package in one of three ways: in place to its current file, under a new name
 * through a temporary copy, or by sending it to the cloud. It also checks a per-day save counter
 * held in _obslugaRejestru, clears form data on request and adds two text box conveniences.
 * ZapiszPakiet chooses the route, and ZapiszDokumentJako reuses ZapiszDokumentDoPliku after
 * pointing the package at the temporary file. FileLocker.Instancja locks move from the old package
 * path to the new one after a successful save-as. The save dialog's FileOk handler remembers the
 * chosen folder in _ostatnioZapisywanyOtwieranyKatalog for the next dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using Bezpieczenstwo;
using DostawcaDrukowProject;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Saving;
using DrukProject;
using DrukProject.Enums;
using FileLockerProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using PdfReportProject;
using File = System.IO.File;
using Binding = System.Windows.Data.Binding;
using ExceptionExtensionProject;
using WzoryDrukowUstawienia;
using BraneTor.Rejestr;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja: Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true when one more save is allowed today; the count is only checked when the
        /// limit setting is on and the activation kind equals 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IloscMozliwychZapisowWDziennejWersji()
        {
            try
            {
                if (UstawieniaProgram.MaxDziennaLiczbaZapisowWersjaDarmowaWlaczana)
                {
                    // Any activation kind other than 1 is never limited.
                    if (_aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 1)
                    {
                        return true;
                    }

                    // A stored date from an earlier day means today's counter has not started yet,
                    // so a save is allowed whatever number is stored.
                    if (_obslugaRejestru.ZaszyfrowanaData.Date != DateTime.Now.Date)
                    {
                        return true;
                    }

                    var iloscZapisow = _obslugaRejestru.ZaszyfrowanaLiczba1;

                    // With a limit of 5, stored counts 0 through 4 allow a save and 5 or more
                    // refuse it.
                    if (iloscZapisow < UstawieniaProgram.MaxDziennaLiczbaZapisowWersjaDarmowa)
                    {
                        return true;
                    }

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure while reading the stored values shows an error and refuses the save
                // rather than allowing it.
                WPFMessages.Error.Show((string)GetBladOgraniczenieZapisu(), e.ErrorInfo(), this);
                return false;
            }
        }

        /// <summary>
        /// Updates the stored counter and date after a save: it resets them for unlimited
        /// activation kinds, starts at 1 on a new day, and otherwise adds one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZapisIloscDopuszczalnejLiczbyZapisowDanegoDniaDoRejestru()
        {
            try
            {
                if (_aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 1)
                {
                    // DateTime.MinValue never matches today's date, so if the activation kind
                    // later becomes 1, the counter starts fresh.
                    _obslugaRejestru.ZaszyfrowanaLiczba1 = 0;
                    _obslugaRejestru.ZaszyfrowanaData = DateTime.MinValue;
                    return;
                }

                var iloscZapisow = _obslugaRejestru.ZaszyfrowanaLiczba1;

                if (_obslugaRejestru.ZaszyfrowanaData.Date != DateTime.Now.Date)
                {
                    // The first save of a new day counts as 1, not as the old count plus one.
                    iloscZapisow = 1;
                }
                else if (iloscZapisow >= int.MaxValue)
                {
                    // Caps the count at int.MaxValue so the increment below cannot overflow into a
                    // negative number.
                    iloscZapisow = int.MaxValue;
                }
                else
                {
                    iloscZapisow++;
                }

                _obslugaRejestru.ZaszyfrowanaLiczba1 = iloscZapisow;
                // Stores the full current time, but only its Date part is compared on later calls.
                _obslugaRejestru.ZaszyfrowanaData = DateTime.Now;
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show((string)GetBladOgraniczenieZapisu(), e.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Writes the package to the path in AktualnyPakiet.PathToPackageFile and returns true only
        /// when the package saver reports success; ZapiszDokumentJako relies on this after
        /// redirecting that path to a temporary file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ZapiszDokumentDoPliku(bool zapisDokumentuDoHistorii)
        {
            DokumentDoWydrukuWyczysc();

            if (AktualnyPakiet == null)
            {
                return false;
            }

            var wynik = false;

            // Saves to history skip the daily limit; only ordinary saves are counted against it.
            if (!zapisDokumentuDoHistorii && !IloscMozliwychZapisowWDziennejWersji())
            {
                WPFMessages.Information.Show((string)FormatString(GetBladOgraniczenieZapisu(), UstawieniaProgram.MaxDziennaLiczbaZapisowWersjaDarmowa.ToString()), this);

                return wynik;
            }

            // The wait cursor is reset in the finally block, so it is cleared on success, failure
            // and exceptions alike.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                SetLastZoom(_konfiguracjaUzytkownika, zoomSlider.Value);

                if (AktualnyPakiet.PathToPackageFile != null)
                {
                    var statusPliku = SprawdzPlikPakietu(AktualnyPakiet.PathToPackageFile);

                    // A missing package file is only reported here; the save below still runs.
                    if (!statusPliku.Success)
                    {
                        WPFMessages.Error.Show(statusPliku.Message, statusPliku.Details, this);
                    }
                }

                // The two flags passed are both the negation of zapisDokumentuDoHistorii, so a
                // history save turns both off.
                var operationStatus = _packageSaver.SavePackage(AktualnyPakiet, DostawcaDrukow, !zapisDokumentuDoHistorii, !zapisDokumentuDoHistorii);

                if (operationStatus.Success)
                {
                    wynik = true;

                    // A successful save disables the save control until the package changes again.
                    obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(false);
                }
                else
                {
                    wynik = false;

                    WPFMessages.Error.Show(operationStatus.Message, operationStatus.Details, this);
                }
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(DostawcaDrukowProject.Texts.Errors.BladDrukZapis, e.ErrorInfo(), this);

                wynik = false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return wynik;
        }

        /// <summary>
        /// Builds the save dialog but does not show it; the caller owns the dialog and must dispose
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Windows.Forms.SaveFileDialog ZaladujDaneDoOknaZapisuPliku(string filename)
        {
            var dlg = new System.Windows.Forms.SaveFileDialog();

            // The last directory picked in this dialog takes precedence over _domyslnyKatalog.
            if (string.IsNullOrEmpty(_ostatnioZapisywanyOtwieranyKatalog))
            {
                dlg.InitialDirectory = _domyslnyKatalog;
            }
            else
            {
                dlg.InitialDirectory = _ostatnioZapisywanyOtwieranyKatalog;
            }

            // Both filter entries use the same extension pattern; only their descriptions differ.
            dlg.Filter = WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie +
                          "|*" + WzoryDrukowUstawienia.Ustawienia.RozszerzeniePlikNordazo +
                          "|Inne|*" + WzoryDrukowUstawienia.Ustawienia.RozszerzeniePlikNordazo;

            dlg.FileName = filename;

            // The handler stores the chosen folder, which the next call to this method uses as its
            // starting folder.
            dlg.FileOk += OnZapisPlikuOk;

            return dlg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnZapisPlikuOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var sender2 = (System.Windows.Forms.SaveFileDialog)sender;

            if(sender2 != null)
            {
                // The folder is stored only for a non-empty file name that has an extension.
                if (!string.IsNullOrEmpty(sender2.FileName) &&
                    Path.HasExtension(sender2.FileName))
                {
                    _ostatnioZapisywanyOtwieranyKatalog = Path.GetDirectoryName(sender2.FileName);
                }
            }
        }

        /// <summary>
        /// Saves under a name chosen in a dialog. A different target is written through a temporary
        /// copy so the original file is not touched until the save has succeeded. Returns false
        /// when the dialog is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ZapiszDokumentJako(bool zapisDokumentuDoHistorii)
        {
            var wynik = false;

            DokumentDoWydrukuWyczysc();

            if (AktualnyPakiet == null)
            {
                return false;
            }

            // Kept so the outer catch can point the package back at its original file and so the
            // old lock can be released on success.
            var poprzedniaSciezka = AktualnyPakiet.PathToPackageFile;

            var tempPath = WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa;

            var tempGuid = Guid.NewGuid();

            var tempFile = Path.Combine(tempPath, tempGuid.ToString() + WzoryDrukowUstawienia.Ustawienia.RozszerzeniePlikNordazo);

            try
            {
                string fileName = string.Empty;

                // A never-saved package gets a suggested name, or else its current file name
                // without the extension; an already saved package opens the dialog with an empty
                // name.
                if (!AktualnyPakiet.WasSaved)
                {
                    fileName = AktualnyPakiet.SuggestedSaveName(SaZmienioneDokumenty());

                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = Path.GetFileNameWithoutExtension(AktualnyPakiet.PathToPackageFile);
                    }
                }

                var dialog = ZaladujDaneDoOknaZapisuPliku(fileName);

                try
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                        !string.IsNullOrEmpty(dialog.FileName))
                    {
                        var packageName = dialog.FileName;

                        // Example: the current path is C:\a and D:\b is chosen. The package
                        // content is first copied into the GUID-named temporary file, and the
                        // package is pointed at that file.
                        if (string.Compare(packageName, AktualnyPakiet.PathToPackageFile) != 0)
                        {
                            using (var tempStream = File.Create(tempFile))
                            {
                                // A stream already held by FileLocker is reused and left open; a
                                // stream opened here is disposed here, because the locker keeps
                                // ownership of its own.
                                var zrodlo = FileLocker.Instancja.GetFileStream(AktualnyPakiet.PathToPackageFile);
                                var otwartoZrodlo = false;

                                if (zrodlo == null)
                                {
                                    zrodlo = File.OpenRead(AktualnyPakiet.PathToPackageFile);
                                    otwartoZrodlo = true;
                                }

                                zrodlo.CopyTo(tempStream);

                                if (otwartoZrodlo)
                                {
                                    zrodlo.Dispose();
                                }
                            }

                            // The temporary file is locked the same way as a package file before
                            // ZapiszDokumentDoPliku writes to it.
                            FileLocker.Instancja.LockFileStream(tempFile, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

                            AktualnyPakiet.PathToPackageFile = tempFile;
                        }

                        if (!ZapiszDokumentDoPliku(zapisDokumentuDoHistorii))
                        {
                            // Throwing sends control to the outer catch, which restores the
                            // previous path and shows the save error.
                            throw new ArgumentException(Teksty.Bledy.Inne.BladDrukNieZostalZapisany);
                        }

                        // PathToPackageFile now points to the temporary file, so this copies the
                        // saved result over the chosen target; when the chosen name equals the
                        // original path, the save went straight to that file and nothing is
                        // copied.
                        if (string.Compare(packageName, AktualnyPakiet.PathToPackageFile) != 0)
                        {
                            File.Copy(tempFile, packageName, true);
                        }

                        AktualnyPakiet.PathToPackageFile = packageName;

                        obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(false);
                        AktualnyPakiet.WasSaved = true;

                        wynik = true;

                        _plikOtwartyDoZapisu = true;

                        // The lock moves from the old file to the new one only after everything
                        // above has succeeded.
                        FileLocker.Instancja.UnlockFileStream(poprzedniaSciezka);

                        FileLocker.Instancja.LockFileStream(AktualnyPakiet.PathToPackageFile, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

                        // Clears the read-only attribute on the target, which File.Copy may have
                        // carried over or which an existing file may already have.
                        File.SetAttributes(AktualnyPakiet.PathToPackageFile, File.GetAttributes(AktualnyPakiet.PathToPackageFile) & ~FileAttributes.ReadOnly);

                        WPFMessages.Information.Show(Teksty.Informacje.Inne.InformacjaDrukZostalZapisany, this);
                    }
                }
                finally
                {
                    if (dialog != null)
                    {
                        dialog.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                wynik = false;

                AktualnyPakiet.PathToPackageFile = poprzedniaSciezka;

                WPFMessages.Error.Show(DostawcaDrukowProject.Texts.Errors.BladDrukZapis, e.ErrorInfo(), this);
            }
            finally
            {
                try
                {
                    // The temporary file is always unlocked and deleted; errors here are swallowed
                    // so they cannot hide the save result.
                    if (File.Exists(tempFile))
                    {
                        FileLocker.Instancja.UnlockFileStream(tempFile);

                        File.Delete(tempFile);
                    }
                }
                catch
                {
                }
            }

            return wynik;
        }

        /// <summary>
        /// Saves the open package: to its file, under a new name when asked or when it was never saved, or
        /// back to the cloud when it was opened from there.
        /// </summary>
        private bool ZapiszPakiet(bool zapisDokumentuDoHistorii, bool zapiszJako, bool doChmury)
        {
            if (AktualnyPakiet == null)
                return false;
            if (doChmury)
            {
                SaveSendPackageToCloud(false);
                // For a cloud save, the result is the negation of _zapisDozwolony as it stands
                // after the send.
                return !_zapisDozwolony;
            }
            // A package that was never saved always goes through the dialog, even when zapiszJako
            // is false.
            return zapiszJako || !AktualnyPakiet.WasSaved ? ZapiszDokumentJako(zapisDokumentuDoHistorii) : ZapiszDokumentDoPliku(zapisDokumentuDoHistorii);
        }

        /// <summary>
        /// The package file must still exist where it was opened from.
        /// </summary>
        private static StatusOperacji.Status SprawdzPlikPakietu(string sciezka)
        {
            // Only the file name, not the full path, goes into the message.
            return File.Exists(sciezka)
                ? new StatusOperacji.Status(true)
                : new StatusOperacji.Status(false, string.Format(Teksty.Bledy.Inne.BladBrakDrukuWLokalizacji, Path.GetFileName(sciezka)));
        }

        /// <summary>
        /// Clears the open form's current page, the open form, or every form of the package, after asking
        /// when <paramref name="pytaj"/> is set.
        /// </summary>
        private void cleanDocumentToPrint_Click(WhatToClean coWyczyscic, bool pytaj)
        {
            // Does nothing while no form or no form provider is loaded.
            if (AktualnyDruk == null || DostawcaDrukow == null)
                return;
            // Any answer other than Yes cancels the clearing.
            if (pytaj && WPFMessages.Question.Show(BraneTor.Teksty.PackageForms.QuestionClearDataCurrentPage, this).ResponseEnum != WPFMessages.Enums.ResponseEnum.Yes)
                return;
            switch (coWyczyscic)
            {
                case WhatToClean.CURRENT_PAGE:
                    // Only the page currently shown in the open form is cleared.
                    DostawcaDrukow.DrukStronaDaneWyczysc(AktualnyDruk.IdentyfikatorDruku, AktualnyDruk.AktualnaStronaNumer);
                    break;
                case WhatToClean.CURRENT_FORM:
                    ClearActiveFormData();
                    break;
                case WhatToClean.ALL_FORMS:
                    ClearAllFormsData();
                    break;
            }
            // Clearing counts as a change, so the save control is enabled again.
            obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_DebugPackageFormAsXml_Click(object sender, MouseButtonEventArgs e)
        {
            // Clears the current page of the open form after confirmation.
            cleanDocumentToPrint_Click(WhatToClean.CURRENT_PAGE, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_SaveCalculatedPackageFormAsXml_Click(object sender, MouseButtonEventArgs e)
        {
            // Clears all data of the open form after confirmation.
            cleanDocumentToPrint_Click(WhatToClean.CURRENT_FORM, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_UsuwanieAllDanychInfoOPlatnikach_Click(object sender, MouseButtonEventArgs e)
        {
            // Clears the data of every form in the package after confirmation.
            cleanDocumentToPrint_Click(WhatToClean.ALL_FORMS, true);
        }

        /// <summary>
        /// Scrolls the focused text box into view inside its scrolling parent; sender must be a
        /// TextBox or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).BringIntoView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // On a triple click the text box is only brought into view, without changing the
            // selection.
            if (e.ClickCount == 3)
            {
                TextBox_GotFocus(sender, new RoutedEventArgs());
            }
            else
            {
                // The click may start on an element inside the text box's template, so the walk
                // goes up the visual tree to the first TextBox; a source that is not a UIElement
                // ends the walk at once.
                DependencyObject parent = e.OriginalSource as UIElement;

                while (parent != null)
                {
                    if (parent is TextBox)
                    {
                        var parenttexbox = parent as TextBox;

                        // A read-only box keeps the default double-click behaviour; an editable
                        // one selects all its text, and the event is marked handled so that
                        // selection stays.
                        if (!parenttexbox.IsReadOnly)
                        {
                            parenttexbox.SelectAll();

                            e.Handled = true;
                        }

                        // The walk stops at the first TextBox found, whether or not it was
                        // editable.
                        break;
                    }

                    parent = VisualTreeHelper.GetParent(parent);
                }
            }
        }
    }
}
