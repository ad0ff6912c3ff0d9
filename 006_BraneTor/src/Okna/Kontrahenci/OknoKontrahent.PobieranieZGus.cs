/*
 * Fetches a contractor's registry data from the GUS service for this window, starting from the
 * button click. One identifier is taken from Kontrahent in the priority NIP, REGON, KRS, and NIP
 * or REGON is checked locally before a modal query window runs the request. The window's status,
 * the response status and the response code are checked in that order. With several records a
 * second modal lets the user pick one, while a single record is used directly. The chosen record
 * goes to PobierzDaneZGusByRegon, and each checked failure shows a message box and stops the flow.
 */
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Helpers;
using BraneTor.Podmioty.Windows;
using GUSApiManager;
using GUSApiManager.Entities;
using GUSApiManager.Enums;
using StatusOperacji;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using WPFMessages;
using Bledy = BraneTor.Teksty.Bledy;
using Informacje = BraneTor.Teksty.Informacje;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    ///     Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        private void BtnDataGUS_Click(object sender, RoutedEventArgs e)
        {
            GetDataFromGus();
        }

        private void GetDataFromGus()
        {
            // Stays Nip unless the NIP field is empty, so the branches below only switch it to
            // Regon or Krs.
            var searchBy = SearchByEnum.Nip;
            var search = string.Empty;
            // The Uri constructor throws on a setting that is not a valid absolute address, before
            // any identifier is looked at.
            var address = new Uri(Properties.Settings.Default.GUS_GateService).AbsoluteUri;
            var isNipValid = true;

            // A contractor with both NIP and REGON is searched by NIP only; the other fields are
            // ignored.
            if (string.IsNullOrEmpty(Kontrahent.Nip) == false)
            {
                search = Kontrahent.Nip;
            }
            else if (string.IsNullOrEmpty(Kontrahent.Regon) == false)
            {
                searchBy = SearchByEnum.Regon;
                search = Kontrahent.Regon;
            }
            else if (string.IsNullOrEmpty(Kontrahent.Krs) == false)
            {
                searchBy = SearchByEnum.Krs;
                search = Kontrahent.Krs;
            }
            else
            {
                Information.Show(Informacje.Kontrahent.SearchValueCantBeEmpty, this);
                return;
            }

            #region Nip Validation

            // KRS gets no local check and goes straight to the query window.
            if (searchBy == SearchByEnum.Nip)
            {
                isNipValid = _validator.NipIsValid(search);

                if (isNipValid == false)
                {
                    // The enum name is upper-cased for the message, so Nip is shown as NIP.
                    Information.Show(Informacje.Kontrahent.WrongSearchValue(searchBy.ToString().ToUpper()), this);
                    return;
                }
            }

            #endregion Nip Validation

            #region Regon Validation

            if (searchBy == SearchByEnum.Regon)
            {
                isNipValid = _validator.RegonIsValid(search);

                if (isNipValid == false)
                {
                    Information.Show(Informacje.Kontrahent.WrongSearchValue(searchBy.ToString().ToUpper()), this);
                    return;
                }
            }

            #endregion Regon Validation

            var window = new WindowGetDataFromGUS(address, search, searchBy);

            window.Owner = this;
            window.ShowDialog();

            // Cancellation is checked first, so a cancelled query reports nothing.
            if (window.OperationCanceled)
            {
                return;
            }

            var windowStatus = window.Status;

            if (windowStatus.Success == false)
            {
                Error.Show(Bledy.Kontrahent.GettingDataFromGUSError, windowStatus.Message, this);
                return;
            }

            var response = window.Response;

            if (response.Status == false)
            {
                Error.Show(Bledy.Kontrahent.GettingDataFromGUSError, $"{response.Code}{Environment.NewLine}{response.Message}", this);
                return;
            }

            // The "D" format turns the enum into its decimal value as a string, which is the form
            // response.Code is compared in.
            if (response.Code != StatusCode.OK.ToString("D"))
            {
                // NoContent means the search found no record and is shown as information, not as
                // an error.
                if (response.Code == StatusCode.NoContent.ToString("D"))
                {
                    Information.Show(Informacje.Kontrahent.NoRecordFromGUS, this);
                }
                else
                {
                    Error.Show(Bledy.Kontrahent.GettingDataFromGUSError, $"{response.Code}{Environment.NewLine}{response.Message}", this);
                }

                return;
            }

            GUSApiManager.Entities.Data data;
            bool operationCanceled;
            var selectionStatus = HandleSelectionWindowStatus(response, out data, out operationCanceled);

            if (selectionStatus.Success == false)
            {
                Error.Show(Bledy.Kontrahent.SelectingDataFromGUSError, response.Message, this);
                return;
            }

            // Checked only after the status, because a failed selection leaves data null and never
            // sets the cancel flag.
            if (operationCanceled)
            {
                return;
            }

            var fillStatus = PobierzDaneZGusByRegon(data);

            if (fillStatus.Success == false)
            {
                Error.Show(fillStatus.Message, fillStatus.Details, this);
            }
        }

        /// <summary>
        /// Fails only when the response or its Data is null or empty; otherwise data holds the
        /// single record or the user's choice.
        /// </summary>
        private Status HandleSelectionWindowStatus(GUSApiManager.Entities.Response response, out GUSApiManager.Entities.Data data, out bool operationCanceled)
        {
            var status = new Status(true);
            data = null;
            operationCanceled = false;

            if (response != null && response.Data != null && response.Data.Any())
            {
                if (response.Data.Count() > 1)
                {
                    var window = new WindowSelectingDataFromGUS(response);

                    window.Owner = this;
                    window.ShowDialog();

                    // A false dialog result counts as cancelled; data is still read, but the
                    // caller returns before using it.
                    operationCanceled = !window.DialogResult.Value;
                    data = window.SelectedDataFromGUS;
                }
                else
                {
                    // Data is known to be non-empty here, so this yields its only record.
                    data = response.Data.FirstOrDefault();
                }
            }
            else
            {
                status.Success = false;
            }

            return status;
        }
    }
}
