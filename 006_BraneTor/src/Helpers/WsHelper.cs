/*
 * Fetches authorising-data info from the print-forms web service and keeps the last successful
 * reply in public properties. AktualizujInfoDaneAutoryzujace calls the service once per call. On a
 * successful status it copies the update date, file addresses, status and message into the
 * properties. On a failed status or an exception it shows an error dialog over the main window and
 * leaves the properties unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using DostawcaDrukowProject.Interfaces;
using ExceptionExtensionProject;
using WPFMessages;
using WzoryDrukowWebService;

namespace BraneTor.Helpers
{
    public class WsHelper : IWsHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AktualizujInfoDaneAutoryzujace()
        {
            // GetClient runs outside the try block, so any exception it throws reaches the caller
            // instead of becoming an error dialog.
            var wsClient = DrukiWebServiceConnectionProxy.Instance.GetClient();
            try
            {
                var result = wsClient.DaneAutoryzujaceInfo();
                // The properties are overwritten only on success, so Status is never reset to
                // false here and stale values remain after a failed call.
                if (result.Status)
                {
                    DataAktualizacji = result.DataAktualizacji;
                    AdresyPlików = result.AdresyPlikow;
                    Status = result.Status;
                    Komunikat = result.Komunikat;
                }
                else
                    Error.Show(App_GlobalResources.Messages.Error, result.Komunikat,
                        (System.Windows.Application.Current).MainWindow);
            }
            catch (Exception ex)
            {
                // Catches exceptions from the service call and from the property copying, and
                // shows the ErrorInfo text in the same dialog form as a failed status.
                Error.Show(App_GlobalResources.Messages.Error, ex.ErrorInfo(),
                    (System.Windows.Application.Current).MainWindow);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WsHelper()
        {
        }

        public DateTime? DataAktualizacji { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string[] AdresyPlików
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public bool Status { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Komunikat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
