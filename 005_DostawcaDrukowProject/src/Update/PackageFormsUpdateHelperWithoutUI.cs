using System;
using System.Threading.Tasks;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.Entities.Package;
using WzoryDrukowWebService.DrukiWebService;
using StatusOperacji.Interfaces;
using System.Threading;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsManager.Reload;

namespace DostawcaDrukowProject.Update
{
    /// <summary>
    /// klasa pomagajaca w akcjach zwiazanych z aktualizowaniem wzorow w pacznce,
    /// akcje te sa przeznaczone dla konkretnego pierzejscia, np. wykonania przeliczenia,
    /// lub wykonania roznych kroow w tym podglad planownaej zmiany, wykonanie zmiany,
    /// przeliczenie itd.
    /// </summary>
    public class PackageFormsUpdateHelperWithoutUI
    {
        #region private fields

        /// <summary>
        /// menadzer wzorow powiazany z danym oknem
        /// </summary>
        FormsManager.FormsManager formsManager;

        /// <summary>
        /// czy aktywna, komercyjna licencja jest w jakims profilu uzytkownika w
        /// bazie danych
        /// </summary>
        bool applicationHasActiveCommercialLicense;

        /// <summary>
        /// bottom layer wzorow - odpowiedzialny za przetworzenie wzorow do wersji
        /// ekranowej
        /// </summary>
        IPackageFormReloader packageFormReloader;

        #endregion private fields

        #region protected properties

        /// <summary>
        /// menadzer wzorow powiazany z danym oknem
        /// </summary>
        protected FormsManager.FormsManager FormsManager
        {
            get { return formsManager; }
            set { formsManager = value; }
        }

        /// <summary>
        /// czy aktywna, komercyjna licencja jest w jakims profilu uzytkownika w
        /// bazie danych
        /// </summary>
        protected bool ApplicationHasActiveCommercialLicense
        {
            get { return applicationHasActiveCommercialLicense; }
            set { applicationHasActiveCommercialLicense = value; }
        }


        /// <summary>
        /// bottom layer wzorow - odpowiedzialny za przetworzenie wzorow do wersji
        /// ekranowej
        /// </summary>
        protected IPackageFormReloader PackageFormReloader
        {
            get { return packageFormReloader; }
            set { packageFormReloader = value; }
        }

        #endregion protected properties

        #region public methods


        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="formsManager"></param>
        /// <param name="applicationHasActiveCommercialLicense"></param>
        /// <param name="packageFormReloader"></param>
        public PackageFormsUpdateHelperWithoutUI(
            FormsManager.FormsManager formsManager,
            bool applicationHasActiveCommercialLicense,
            IPackageFormReloader packageFormReloader)
        {
            // Arguments are stored without null checks; a null manager or reloader surfaces only
            // when a method uses it.
            this.FormsManager = formsManager;
            this.ApplicationHasActiveCommercialLicense = applicationHasActiveCommercialLicense;
            this.PackageFormReloader = packageFormReloader;
        }

        /// <summary>
        /// metoda pobiera informacja o wzorach z serwera, nie zastosowuje do nich zmian
        /// </summary>
        /// <param name="package">paczka do zaaktualizowania</param>
        /// <param name="statusLogger">obiekt do zglaszania statusow / logowania / podsumowan</param>
        /// <param name="cancellationToken">obiekt do anulowania watku</param>
        /// <returns></returns>
        public async Task<DrukiPaczkaInfo> PackageFormsDownloadInfoFromServer(
            Package package,
            IStatusLoggerWithSummary statusLogger,
            CancellationToken cancellationToken)
        {
            // przeczekanie na process UI
            await TaskEx.Delay(0);

            // Checked after the yield so a cancellation requested while the caller was still busy
            // stops the check before any server request is made.
            if (cancellationToken.IsCancellationRequested)
            {
                // Cancellation is reported as a failure entry in the status log rather than
                // thrown, so the caller gets null instead of an OperationCanceledException.
                statusLogger.Log(false, Texts.ErrorCanceledCheckingPackageUpdateInfo);
                return null;
            }

            // Returns whatever the manager returns; only a cancellation seen before this call
            // yields null here, so callers must handle null either way.
            return FormsManager.GetFormsInfoFromServer(package, cancellationToken, statusLogger);
        }

        /// <summary>
        /// metoda stosujaca do paczki informacje o aktualizacji wzorow, a nastepnie
        /// przeliczajaca wszystkie druki
        /// </summary>
        /// <returns></returns>
        public async Task ApplyUpdateInfo(
            Package package,
            ICalculationsFormsProvider calculationsFormsProvider,
            PackageUpdateInfo packageUpdateInfo,
            IStatusLoggerWithSummary statusLogger)
        {
            // A null update info means there is nothing to apply, and in that case the forms are
            // not recalculated either.
            if (packageUpdateInfo != null)
            {
                try
                {
                    // The commercial license flag decides whether update info is also applied to
                    // the root package.
                    await FormsManager.UpdatePackageFormsAsync(
                        package: package,
                        packageUpdateInfo: packageUpdateInfo,
                        formsProvider: calculationsFormsProvider,
                        logger: statusLogger,
                        packageFormReloader: PackageFormReloader,
                        licenseIsCommercial: ApplicationHasActiveCommercialLicense);
                }
                catch (Exception exception)
                {
                    statusLogger.Log(false, exception.Message);
                }
                finally
                {
                    // Runs in finally so every form is recalculated even when applying the update
                    // failed, keeping calculated values consistent with whatever state the package
                    // is left in.
                    var status = calculationsFormsProvider.PrzeliczWszystkieDruki();

                    // A failed recalculation is logged with its details and not thrown; an
                    // exception from the recalculation itself would still escape.
                    if (!status.Success)
                        statusLogger.Log(false, status.Message, status.Details);
                }
            }
        }

        #endregion public methods
    }
}
