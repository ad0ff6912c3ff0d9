/*
 * Runs the main window's contractor-database file actions: importing a packed backup over the
 * working database file, packing that file into a backup in the user settings folder, exporting it
 * or a server copy to a chosen file, and opening two further dialogs. Import and the two exports
 * ask for a path with a Windows Forms dialog, report through WPF message boxes and catch their own
 * exceptions. Import and the server export work in a GUID-named subfolder of the temporary path
 * and delete it in a finally block. Each packing step builds a fresh Pakowanie on the temporary
 * path: Spakuj packs and Wypakuj unpacks.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using BraneTor.Okna.Kontrahenci;
using ExceptionExtensionProject;
using FileLockerProject;
using WPFMessages;
using WPFMessages.Enums;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Path = System.IO.Path;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace BraneTor
{
    internal static class ObslugaOknaGlownego
    {
        /// <summary>
        /// Returns true only when the unpacked database was copied over the working file. Declining
        /// the question or cancelling the dialog returns false without a message, and every later
        /// failure shows an error first.
        /// </summary>
        internal static bool Import(Window owner)
        {
            var zaimportowano = false;
            if (Question.Show(Teksty.Pytania.Kontrahent.CzyImportowacBazeKontrahentow, owner).ResponseEnum != ResponseEnum.Yes)
                return zaimportowano;
            // Stays empty until a file is chosen, so the finally block has nothing to delete when
            // the user cancels.
            var plikTmpImportKatalog = string.Empty;
            var blad = BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ImportBlad;
            try
            {
                // The filter parts are joined with no separator, so for an extension value X the
                // string reads X.dat;X.zip;X.
                using (var openFileDialog = new OpenFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                    Filter = string.Join(string.Empty, new[] { UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".dat;",
                        UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".zip;", UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie })
                })
                {
                    if (openFileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(openFileDialog.FileName))
                        return zaimportowano;
                    // A fresh GUID name keeps this import's unpacked files apart from anything
                    // else under the temporary path.
                    plikTmpImportKatalog = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                    var pakowanie = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa);
                    var statusOperacji = pakowanie.Wypakuj(openFileDialog.FileName, plikTmpImportKatalog);
                    if (!statusOperacji.Success)
                    {
                        // Message and Details from the unpack status are shown on separate lines
                        // under the shared import error title.
                        Error.Show(blad, string.Join(Environment.NewLine, new[] { statusOperacji.Message, statusOperacji.Details }), owner);
                        return zaimportowano;
                    }
                    // A successful unpack is still checked twice: first for the target folder,
                    // then for a database file under the configured name inside it.
                    if (!Directory.Exists(plikTmpImportKatalog))
                    {
                        Error.Show(blad, BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ImportBladBrakTymczasowegoKatalogu, owner);
                        return zaimportowano;
                    }
                    var plikEksportTmp = Path.Combine(plikTmpImportKatalog, WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciNazwa);
                    if (!File.Exists(plikEksportTmp))
                    {
                        Error.Show(blad, BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ImportBladBrakBazyKontrahentowTymczasowaLokalizacja, owner);
                        return zaimportowano;
                    }
                    try
                    {
                        // Overwrite is true, so the existing working database is replaced. Any
                        // exception here gets its own message rather than the outer generic one.
                        File.Copy(plikEksportTmp, WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka, true);
                        Information.Show(Teksty.Informacje.Kontrahent.ImportPowodzenie, owner);
                        zaimportowano = true;
                    }
                    catch (Exception)
                    {
                        Error.Show(blad, BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ImportBladNadpisywaniaBazyKontrahentow, owner);
                    }
                }
            }
            catch (Exception blad1)
            {
                Error.Show(blad, ExceptionExtension.ErrorInfo(blad1), owner);
            }
            finally
            {
                // The finally block runs on every early return above. Locked files are unlocked
                // before the recursive delete, and any cleanup failure is swallowed so it cannot
                // hide the import result.
                try
                {
                    if (!string.IsNullOrEmpty(plikTmpImportKatalog) && Directory.Exists(plikTmpImportKatalog))
                    {
                        FileLocker.Instancja.UnlockLockedFiles(plikTmpImportKatalog);
                        Directory.Delete(plikTmpImportKatalog, true);
                    }
                }
                catch
                {
                    // ignored
                }
            }
            return zaimportowano;
        }

        /// <summary>
        /// Packs the working database into a GUID-named path under the temporary folder, then moves
        /// that result, replacing any existing file, to the backup name in the user settings
        /// folder. The status returned by the move becomes the result. Nothing is shown to the
        /// user, so callers must report the status themselves.
        /// </summary>
        internal static StatusOperacji.Status Nowa()
        {
            var result = new StatusOperacji.Status(true);
            try
            {
                var katalogTmp = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                result = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).Spakuj(
                    WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka, katalogTmp);
                if (!result.Success)
                    return result;
                // Runs only if packing succeeded. The last argument is a settings value passed
                // through to the move unchanged.
                result = Nordazo.FileSystemTools.FileSystemTool.MoveAndReplaceFile(katalogTmp, Path.Combine(WzoryDrukowUstawienia.Ustawienia.KatalogUstawieniaUzytkownika, UstawieniaProgram.KopiaBazyKontrahentowNazwa), true,
                    UstawieniaProgram.PlikBazaKontrahenciPrzeniesienieBrak);
            }
            catch (Exception ex)
            {
                // Overwrites fields on whichever status result holds at that moment: the initial
                // one, or the one returned by Spakuj or the move.
                result.Details = ExceptionExtension.ErrorInfo(ex);
                result.Success = false;
                result.Message = Teksty.Bledy.Kontrahent.NowaBaza;
            }
            return result;
        }

        /// <summary>
        /// Starts as failure, so a cancelled dialog or an empty name returns Success false without
        /// any message. Otherwise the working database is packed straight to the chosen file.
        /// </summary>
        internal static StatusOperacji.Status Eksport(Window owner)
        {
            var result = new StatusOperacji.Status(false);
            try
            {
                using (var plikDoZapisu = new SaveFileDialog
                {
                    InitialDirectory =
                        Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                    Filter = string.Join(string.Empty, new[] { UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".dat;",
                        UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".zip;", UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie }),
                    FileName = UstawieniaProgram.KopiaBazyKontrahentowNazwa
                })
                {
                    if (plikDoZapisu.ShowDialog() != DialogResult.OK)
                        return result;
                    if (string.IsNullOrEmpty(plikDoZapisu.FileName))
                        return result;
                    var status = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).Spakuj(
                        WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka, plikDoZapisu.FileName);
                    if (status.Success)
                    {
                        result.Success = true;
                        Information.Show(Teksty.Informacje.Kontrahent.ExportPowodzenie, owner);
                    }
                    else
                        Error.Show(status.Message, status.Details, owner);
                }
            }
            catch (Exception blad1)
            {
                Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ExportBlad, ExceptionExtension.ErrorInfo(blad1), owner);
            }
            return result;
        }

        /// <summary>
        /// Has the database helper write a copy of the database, built from the given configuration
        /// and connection flag, into a temporary folder, then packs that copy to the chosen file.
        /// The returned status is the helper's own object, with Success set after packing succeeds.
        /// </summary>
        internal static StatusOperacji.Status EksportPlikBazyKontrahentow(Window owner, KonfiguracjaUzytkownikaProjekt.KonfiguracjaBazyDanych konfiguracjaBazyDanych, bool czyPolaczonoZSerwerem)
        {
            var result = new StatusOperacji.Status(false);
            var katalogTymczasowy = string.Empty;
            try
            {
                try
                {
                    using (SaveFileDialog plikZapisuUsunieteDzialania = new SaveFileDialog
                    {
                        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                        Filter = string.Join(string.Empty, new[] { UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".dat;",
                            UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie, ".zip;", UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie }),
                        FileName = UstawieniaProgram.KopiaBazyKontrahentowNazwa
                    })
                    {
                        if (plikZapisuUsunieteDzialania.ShowDialog() != DialogResult.OK)
                            return result;
                        if (string.IsNullOrEmpty(plikZapisuUsunieteDzialania.FileName))
                            return result;

                        // The wait cursor is set only after the dialog closes. It is cleared after
                        // packing, in the catch and in the finally, so the early return after a
                        // failed copy also restores the normal cursor.
                        Mouse.OverrideCursor = Cursors.Wait;
                        katalogTymczasowy = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                        // The folder is created here because the helper receives only a file path
                        // inside it.
                        Directory.CreateDirectory(katalogTymczasowy);
                        string sciezkaPlikuBaza = Path.Combine(katalogTymczasowy, WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciNazwa);
                        result = BazaKontrahentowProject.DatabaseHelper.CreateDatabaseCopyFromServer(konfiguracjaBazyDanych, czyPolaczonoZSerwerem, sciezkaPlikuBaza);
                        if (!result.Success)
                        {
                            Error.Show(result.Message, result.Details, owner);
                            // Returns the helper's failed status after showing it. The finally
                            // block still removes the folder.
                            return result;
                        }

                        WzoryDrukowPakowanie.Pakowanie pakowanie = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa);
                        var statusPakowania = pakowanie.Spakuj(sciezkaPlikuBaza, plikZapisuUsunieteDzialania.FileName);
                        Mouse.OverrideCursor = null;
                        if (statusPakowania.Success)
                        {
                            result.Success = true;
                            Information.Show(Teksty.Informacje.Kontrahent.ExportPowodzenie, owner);
                        }
                        else
                        {
                            Error.Show(statusPakowania.Message, statusPakowania.Details, owner);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Mouse.OverrideCursor = null;
                    Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.ExportBlad, ExceptionExtension.ErrorInfo(ex), owner);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
                try
                {
                    // Directory.Exists returns false for an empty string, so a cancelled dialog
                    // skips deletion. Unlike Import, files are not unlocked before deleting.
                    if (Directory.Exists(katalogTymczasowy))
                        Directory.Delete(katalogTymczasowy, true);
                }
                catch
                {
                    // ignored
                }
            }
            return result;
        }

        internal static void OtworzOknoEksportuPodmiotow(BazaKontrahentowProject.Enums.BazaPodmiotowFormatEksportu format, Window owner)
        {
            // ShowDialog blocks until the export window closes. Setting Owner keeps that window
            // tied to the caller's window.
            new OknoEksportPodmiotow(format) { Owner = owner }.ShowDialog();
        }

        internal static string OpenCertificateFileDialog(Window owner)
        {
            // The helper reports success and the chosen path separately.
            var status = Helpers.FileHelper.OpenFileDialogForCertificate(out string pathToCertificate);
            if (!status.Success)
                Error.Show(status.Message, status.Details, owner);
            // The path is returned even when the status failed, after the error has been shown, so
            // callers receive whatever the helper set.
            return pathToCertificate;
        }
    }
}
