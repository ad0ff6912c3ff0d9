/*
 * Static helpers for the JPK list windows. They validate the date filter against today's date,
 * check that each kind of date filter has the dates it needs, and open file or folder pickers.
 * They also show or hide the date fields and filter a DataGrid while toggling a "no results"
 * TextBlock. Finally, they delete selected summaries from the database. Every helper works on
 * caller-supplied objects (the IFilter, the DataGrid, the TextBlock and the owner Window) and
 * keeps no state of its own. CollectionFilter runs CheckFilters first, then refills the data, then
 * applies the grid filter before it reads the row count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using BazaKontrahentowProject.Proxy;
using BraneTor.Enums;
using BraneTor.Teksty;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using KonfiguracjaUzytkownikaProjekt.Interfaces;
using Microsoft.WindowsAPICodePack.Dialogs;
using NHibernate;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using IFilter = KonfiguracjaUzytkownikaProjekt.Interfaces.IFilter;
using Information = BraneTor.Teksty.Informacje.JPK;
using Question = BraneTor.Teksty.Pytania.JPK;
using Error = BraneTor.Teksty.Bledy.JPK;

namespace BraneTor.Helpers
{
    /// <summary>
    /// Abstract with only static members, so it is never instantiated and callers use it as a plain
    /// helper container.
    /// </summary>
    public abstract class JPKHelper
    {
        /// <summary>
        /// Starts as a failure and runs three checks in order; the first failing check sets the
        /// message and stops the rest. The checks are that the end date is not after now, the end
        /// is not before the start, and the start is not after now. A sender that is not a
        /// DatePicker returns the failure without a message and without touching the filter.
        /// </summary>
        public static StatusOperacji.Status DateValidate(object sender, IFilter filter)
        {
            var status = new StatusOperacji.Status(false);

            var picker = sender as DatePicker;
            if (picker == null) return status;
            // DateStart and DateEnd are nullable (DateFilterSet assigns null), so any comparison
            // with a missing date is false and an empty date passes every check.
            var dateTo = filter.DateEnd;
            var data = DateTime.Now;
            // Example: with today the 10th and DateEnd on the 12th, this sets the
            // end-after-current message and the picker is cleared below.
            if (dateTo > data)
                status.Message = Information.DateEndHigherThenCurrentJPK;
            else
            {
                dateTo = filter.DateEnd;
                var dateFrom = filter.DateStart;
                if (dateTo < dateFrom)
                    status.Message = Information.DateFromHigherThenEndJPK;
                else
                {
                    dateFrom = filter.DateStart;
                    data = DateTime.Now;
                    if (dateFrom > data)
                        status.Message = Teksty.Informacje.JPKFA.DateFromHigherThenCurrent;
                    else
                        status.Success = true;
                }
            }

            // Clears the picker that raised the event, whichever of the two dates actually failed,
            // so the user must pick again.
            if (!status.Success)
                picker.SelectedDate = null;

            return status;
        }
        
        /// <summary>
        /// Assumes success and only reports a problem when the date filter was changed and is
        /// switched on. POMIEDZY needs both dates, and a missing start is reported before a missing
        /// end. ROWNA_SIE needs only the start date. Any other range kind passes.
        /// </summary>
        public static StatusOperacji.Status CheckFilters(IFilter filter, JPKKind jpkKind)
        {
            var status = new StatusOperacji.Status(true);
            if (filter.DateFilterWasChanged)
            {
                if (filter.DataFiltrWlaczony)
                {
                    var dateRange = filter.DataRodzajFiltra;
                    if (dateRange == DataRodzajFiltra.POMIEDZY)
                    {
                        var startDate = filter.DateStart;
                        if (startDate == null)
                        {
                            status.Success = false;
                            status.Message = Information.DateFromEmpty(jpkKind);
                        }
                        else
                        {
                            var endDate = filter.DateEnd;
                            if (endDate == null)
                            {
                                status.Success = false;
                                status.Message = Information.DateToEmpty(jpkKind);
                            }
                        }
                    }
                    else if (dateRange == DataRodzajFiltra.ROWNA_SIE)
                    {
                        var db = filter.DateStart;
                        if (db == null)
                        {
                            status.Success = false;
                            status.Message = Information.DateEmpty(jpkKind);
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// On cancel the status is unsuccessful and filesList is null, so callers must check
        /// Success before using the list.
        /// </summary>
        public static StatusOperacji.Status OpenFileDialog(bool isFolderPicker, out List<string> filesList)
        {
            var dialog = new CommonOpenFileDialog();
            return isFolderPicker ? FolderPicker(dialog, out filesList) : FilePicker(dialog, out filesList);
        }

        private static StatusOperacji.Status FilePicker(CommonOpenFileDialog dialog, out List<string> filesList)
        {
            var status = new StatusOperacji.Status(false);
            filesList = null;
            dialog.Multiselect = true;
            // Restricts the picker to the print-file extension and description kept in the print
            // settings.
            dialog.Filters.Add(new CommonFileDialogFilter(Ustawienia.DrukRozszerzenieOpis, $"{Ustawienia.DrukRozszerzenie}"));
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                filesList = new List<string>(dialog.FileNames);
                status.Success = true;
            }
            return status;
        }

        private static StatusOperacji.Status FolderPicker(CommonOpenFileDialog dialog, out List<string> filesList)
        {
            var status = new StatusOperacji.Status(false);
            filesList = null;
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Directory.GetFiles returns only the top-level files of the chosen folder, with
                // no extension filter, unlike the file picker.
                filesList = new List<string>(Directory.GetFiles(dialog.FileName));
                status.Success = true;
            }
            return status;
        }


        /// <summary>
        /// POMIEDZY shows both date fields, ROWNA_SIE shows only the start field, and any other
        /// kind hides both. When isLoaded is true, both dates are also reset to null, which
        /// CheckFilters then reports as empty.
        /// </summary>
        public static void DateFilterSet(IFilter filter, bool isLoaded)
        {
            if (filter == null) return;
            bool showStart = false;
            bool showEnd = false;
            var x = filter.DataRodzajFiltra;
            if (x == DataRodzajFiltra.POMIEDZY)
            {
                showStart = true;
                showEnd = true;
            }
            else if (x == DataRodzajFiltra.ROWNA_SIE)
                showStart = true;

            filter.ShowStartDateFilter = showStart;
            filter.ShowEndDateFilter = showEnd;
            if (isLoaded)
            {
                filter.DateStart = null;
                filter.DateEnd = null;
            }
        }

        /// <summary>
        /// An empty or null phrase removes the grid filter. Otherwise a row stays visible only if
        /// its WyszukiwanieFraza contains the phrase, which is an ordinal, case-sensitive match.
        /// </summary>
        public static void DocumentSearch(string filtr, DataGrid dataGrid, TextBlock oknoBrakWynikowWyszukiwania, Window window)
        {
            try
            {
                if (string.IsNullOrEmpty(filtr))
                    dataGrid.Items.Filter = null;
                else
                    dataGrid.Items.Filter = o => ((IWyszukiwanie)o).WyszukiwanieFraza.Contains(filtr);

                int c = 0;
                // Items is the filtered view, so Count is the number of rows left after the
                // filter, not the total.
                var list = dataGrid.Items;
                if (list != null)
                    c = list.Count;
                if (c > 0)
                {
                    oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                    oknoBrakWynikowWyszukiwania.Text = string.Empty;
                }
                else
                {
                    oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                    oknoBrakWynikowWyszukiwania.Text = string.Format(Constans.Informacje.WyszukiwanieNieZnaleziono, filtr);
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Constans.Bledy.WyszukiwanieBlad, ex.ErrorInfo(), window);
            }
        }

        /// <summary>
        /// Validates the filter, and on failure shows the message and does nothing else. Otherwise
        /// it may refill the data, applies filterMethod to the grid, and asks the database, per JPK
        /// kind, whether records exist. It then shows the matching "no results" text when the
        /// filtered grid is empty, or an error when that check fails.
        /// </summary>
        public static void CollectionFilter(bool ignoreDateFilterWasChanged, DataGrid dataGrid,
            TextBlock oknoBrakWynikowWyszukiwania, IFilter filter, JPKKind jpkKind, Window window, Action zestawieniaWypelnij, Predicate<object> filterMethod, TrybDzialaniaJPK trybDzialaniaJPK)
        {
            bool startFiltering = true;
            StatusOperacji.Status filterStatus = CheckFilters(filter, jpkKind);
            // Only the FA invoice check receives this flag; it is true for the GENERUJ and
            // INFORMUJ_O_NIAKTUALNYCH_FAKTURACH modes.
            bool powinnoJPKbycAktualne = trybDzialaniaJPK == TrybDzialaniaJPK.GENERUJ || trybDzialaniaJPK == TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH;
            if (!filterStatus.Success)
            {
                startFiltering = false;
                WPFMessages.Information.Show(filterStatus.Message, window);
            }

            if (startFiltering)
            {
                // The refill runs before the grid filter is set, so the filter and the count below
                // apply to freshly loaded rows. Passing ignoreDateFilterWasChanged forces the
                // refill even when the dates are unchanged.
                if (filter.DateFilterWasChanged || ignoreDateFilterWasChanged)
                    zestawieniaWypelnij();

                dataGrid.Items.Filter = filterMethod;

                bool existBlank = false;
                StatusOperacji.Status status = new StatusOperacji.Status(false);

                // The session lives only for the existence check and is disposed before any UI
                // update.
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // A kind not listed here leaves status unsuccessful, so the error branch below
                    // runs.
                    switch (jpkKind)
                    {
                        case JPKKind.FA:
                            status = FakturaHelper.CheckIfInvoiceExist(session, null, powinnoJPKbycAktualne, out existBlank);
                            break;
                        case JPKKind.JPK_FA:
                            status = ZestawienieJPKFAHelper.CheckIfJPKFAExist(session, out existBlank);
                            break;
                        case JPKKind.PKPiR:
                            status = PKPiRHelper.CheckIfPKPiRExist(session, null, out existBlank);
                            break;
                        case JPKKind.JPK_PKPiR:
                            status = JpkPkpirHelper.CheckIfJPKPKPiRExist(session, out existBlank);
                            break;
                        case JPKKind.EWP:
                            status = EWPHelper.CheckIfEWPExist(session, null, out existBlank);
                            break;
                        case JPKKind.JPK_EWP:
                            status = JpkEwpHelper.CheckIfJPKEWPExist(session, out existBlank);
                            break;
                    }
                }

                if (status.Success)
                {
                    // The label is updated only when the check sets existBlank; otherwise it keeps
                    // whatever text and visibility it had.
                    if (existBlank)
                    {
                        int count = 0;
                        if (dataGrid.Items != null)
                            count = dataGrid.Items.Count;
                        if (count > 0)
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                            oknoBrakWynikowWyszukiwania.Text = string.Empty;
                        }
                        else
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                            // The JPK_FA, JPK_PKPiR and JPK_EWP summary kinds share one message,
                            // while each register kind has its own.
                            switch (jpkKind)
                            {
                                case JPKKind.FA:
                                    oknoBrakWynikowWyszukiwania.Text = Teksty.Informacje.Faktury.BrakWynikowFiltrowania;
                                    break;
                                case JPKKind.PKPiR:
                                    oknoBrakWynikowWyszukiwania.Text = Teksty.Informacje.PKPiR.BrakWynikowFiltrowania;
                                    break;
                                case JPKKind.EWP:
                                    oknoBrakWynikowWyszukiwania.Text = Teksty.Informacje.EWP.BrakWynikowFiltrowania;
                                    break;
                                case JPKKind.JPK_FA:
                                case JPKKind.JPK_PKPiR:
                                case JPKKind.JPK_EWP:
                                    oknoBrakWynikowWyszukiwania.Text = Teksty.Informacje.JPK.BrakWynikowFiltrowania;
                                    break;
                            }
                        }
                    }
                }
                else
                    WPFMessages.Error.Show(status.Message, status.Details, window);
            }
        }

        /// <summary>
        /// Asks for confirmation showing the number of selected rows, then deletes the entity
        /// behind each selected proxy in one transaction and refills the list. Nothing happens when
        /// no rows are selected or the answer is not Yes.
        /// </summary>
        public static void ZestawienieUsun(DataGrid dataGrid,  JPKKind jpkKind, Window owner, Action zestawieniaWypelnij)
        {
            try
            {
                var lista = dataGrid.SelectedItems;
                if (lista != null && lista.Count > 0)
                {
                    var response = WPFMessages.Question.Show(Question.CzyUsunac(lista.Count, jpkKind), owner);
                    if (response.ResponseEnum != ResponseEnum.Yes)
                        return;
                    using (ISession session = NHibernateSessionManager.Instance.GetSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction())
                        {
                            // Only JPK_FA, JPK_PKPiR and JPK_EWP delete anything. For other kinds
                            // the empty transaction is still committed and the list is refilled.
                            if (jpkKind == JPKKind.JPK_FA)
                            {
                                // Each selected item is cast to the proxy type for the kind. An
                                // item of another type throws InvalidCastException, which the
                                // general catch reports as a deletion error.
                                foreach (ZestawienieJPKFAProxy zestawienieJPKFAProxy in lista)
                                    session.Delete(zestawienieJPKFAProxy.ZestawienieJPKFA);
                            }

                            if (jpkKind == JPKKind.JPK_PKPiR)
                            {
                                foreach (JPK_PKPiRProxy jpKPKPiRProxy in lista)
                                    session.Delete(jpKPKPiRProxy.JPK_PKPiR);
                            }
                            if (jpkKind == JPKKind.JPK_EWP)
                            {
                                foreach (JPK_EWPProxy jpkEWPProxy in lista)
                                    session.Delete(jpkEWPProxy.JPK_EWP);
                            }

                            // All deletions commit together. If the transaction is disposed
                            // without reaching Commit because of an exception, none of the deletes
                            // are saved.
                            transaction.Commit();
                        }
                    }

                    zestawieniaWypelnij();
                }
            }
            catch (StaleObjectStateException ex)
            {
                // The exception's identifier is cast to int and looked up as a JPK_FA summary,
                // whatever kind was being deleted. If the entity still exists, the user gets the
                // stale-data information message. If it does not, the user gets the deletion error
                // with the changed-by-another-user text.
                StatusOperacji.Status s = ZestawienieJPKFAHelper.CheckIfEntityExist((int)ex.Identifier);
                if (s.Success)
                {
                    string wiadomosc = BazaKontrahentowProject.Teksty.Informacje.JPK.UsuwanieDanychNiekatualneDane;
                    WPFMessages.Information.Show(wiadomosc ?? string.Empty, owner);
                }
                else
                    WPFMessages.Error.Show(Error.ErrorDeleting + Constans.Bledy.ZmianyPrzezIny, owner);

                // The list is refilled in both cases, so the grid reflects the current database
                // state after the failed delete.
                zestawieniaWypelnij();
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Constans.Bledy.KartotekaUsuwanieBlad, ex.ErrorInfo(), owner);
            }
        }
    }
}
