/*
 * Fetches a form's HTML description from a SOAP-style web service using the package form's service
 * document and version IDs, then shows it in a modal window owned by the caller's window. Both
 * steps report through one Status object: the fetch creates it, and the display step either
 * returns it unchanged or marks it failed. The window opens only after the fetch succeeds.
 */
using DrukProject.Entities.Package;
using StatusOperacji;
using System;
using System.Windows;
using ExceptionExtensionProject;
using BraneTor.FormInformations.Windows;
using WzoryDrukowWebService;

namespace BraneTor.FormInformations
{
    public class FormInformationsManager
    {
        #region public methods

        /// <summary>
        /// A failed fetch Status is returned as is, so no window opens. An exception while building
        /// or showing the window turns the same Status into a failure with the exception's error
        /// details.
        /// </summary>
        public Status ShowWindowWithFormInformations(PackageForm packageForm, Window parentWindow)
        {
            string formInformations;
            var status = GetFormInformationsWebService(packageForm, out formInformations);

            if (status.Success == false)
                return status;

            try
            {
                using (var tabItemInformationForm = new WindowWithFormInformations(formInformations))
                {
                    // Setting the owner before ShowDialog ties the modal window to the parent.
                    // ShowDialog blocks until the window closes, and the using block then disposes
                    // it.
                    tabItemInformationForm.Owner = parentWindow;
                    tabItemInformationForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                status.Success = false;

                status.Details = ex.ErrorInfo();
                status.Message = "Wystąpił błąd podczas wyświetlania dodatkowych informacji o formularzu.";
            }
            
            return status;
        }

        /// <summary>
        /// The out value stays null on every failure path. It is assigned only after all three
        /// response checks pass.
        /// </summary>
        private Status GetFormInformationsWebService(PackageForm packageForm, out string formInformations)
        {
            Status status;
            WzoryDrukowWebService.DrukiWebService.NordazoDrukiPortTypeClient client;
            WzoryDrukowWebService.DrukiWebService.InformacjeODruku informacjeODruku;

            status = new Status(true);
            formInformations = null;

            try
            {
                var idDrukIdWersja = new WzoryDrukowWebService.DrukiWebService.IdDrukIdWersja()
                {
                    IdDruk = packageForm.IdDrukSerwis,
                    IdWersja = packageForm.IdWersjaSerwis
                };

                // The client is disposed straight after the single call, before the response is
                // examined.
                using (client = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    informacjeODruku = client.PobierzInformacjeODruku(idDrukIdWersja);
                }

                if (informacjeODruku == null)
                {
                    status.Success = false;
                    status.Message = "Wystąpił błąd komunikacji z usługodawcą.";

                    return status;
                }

                // Empty or whitespace HTML is checked before the response's Status flag. A reply
                // with no HTML therefore gets the generic communication message and not its
                // Komunikat text.
                if (string.IsNullOrWhiteSpace(informacjeODruku.InformacjeODrukuHTML))
                {
                    status.Success = false;
                    status.Message = "Wystąpił błąd komunikacji z usługodawcą.";

                    return status;
                }

                if (informacjeODruku.Status != true)
                {
                    status.Success = false;
                    status.Details = informacjeODruku.Komunikat;
                    status.Message = "Wystąpił błąd podczas aktualizacji informacji o wzorze.";

                    return status;
                }

                formInformations = informacjeODruku.InformacjeODrukuHTML;

                return status;
            }
            catch (Exception ex)
            {
                status.Success = false;
                // Only the exception message is kept here, with no Details, unlike the display
                // path.
                status.Message = ex.Message;
            }

            return status;
        }

        #endregion
    }
}
