#region

using System.Threading.Tasks;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.FormsManager;
using BraneTor.Entities;
using BraneTor.Okna;
using StatusOperacji;

#endregion

namespace BraneTor.PackageForms.Tools
{
    /// <summary>
    /// Downloads a form package through the forms manager and opens it in the given main window;
    /// every failure is reported through the returned Status rather than thrown.
    /// </summary>
    public class PackageFormsDownloader
    {
        private readonly FormsManager _formsManager;

        public PackageFormsDownloader(FormsManager formsManager)
        {
            _formsManager = formsManager;
        }

        /// <summary>
        ///     Pobranie wzoru/paczki/formularza w obecnie aktywnej wersji i wskazanym typie dokumentu (np. Deklaracja lub
        ///     JednolityPlikKontrolny)
        /// </summary>
        public async Task<Status> PackageDownloadAndOpenFromServer(DocumentType documentType, OknoGlowneAplikacja oknoGlowneAplikacja)
        {
            // Passing null for both id and version requests the currently active version.
            return await PackageDownloadAndOpenFromServer(documentType, null, null, oknoGlowneAplikacja);
        }

        /// <summary>
        ///     Pobranie wzoru/paczki/formularza ze wskazanej wersji i wskazanym typie dokumentu (np. Deklaracja lub
        ///     JednolityPlikKontrolny)
        /// </summary>
        public async Task<Status> PackageDownloadAndOpenFromServer(DocumentType documentType, string wersjaDokumentu,
            OknoGlowneAplikacja oknoGlowneAplikacja)
        {
            // The id stays null, so only the requested version selects what is downloaded.
            return await PackageDownloadAndOpenFromServer(documentType, null, wersjaDokumentu, oknoGlowneAplikacja);
        }

        /// <summary>
        ///     Pobranie wzoru/paczki/formularza
        /// </summary>
        /// <param name="documentType">Typ pobieranego dokumentu (np. Deklaracja lub JednolityPlikKontrolny)</param>
        /// <param name="idDocument">ID pobieranego dokumentu. W przypadku wartości null zostanie pobrana aktualna wersja</param>
        /// <param name="wersjaDokumentu">
        /// Wersja pobieranego dokumentu. W przypadku wartości null zostanie pobrana aktualna wersja.
        /// Wykorzytywana w przypadku uruchomienia starszego oprogramowania po aktualizacji dokumentów.
        /// </param>
        /// <param name="oknoGlowneAplikacja"></param>
        /// <returns></returns>
        public async Task<Status> PackageDownloadAndOpenFromServer(DocumentType documentType, int? idDocument, string wersjaDokumentu,
            OknoGlowneAplikacja oknoGlowneAplikacja)
        {
            // Starts as success so that a completed download and open returns a successful status
            // with no message.
            var status = new Status(true);
            try
            {
                DownloadFromServerResult packageDownloadResult =
                    await _formsManager.PackageDownloadFromServer(documentType, idDocument, wersjaDokumentu);

                if (packageDownloadResult.Status.Success) //poprawne pobranie paczki
                {
                    // The file is a temporary download, so it is kept off the recently opened
                    // list.
                    oknoGlowneAplikacja.OpenPackage(new PackageOpenParams
                    {
                        Sciezka = packageDownloadResult.DownloadedDocumentTempFilePath,
                        DontAddToLastOpenedList = true
                    });
                }
                else
                {
                    // The manager's own failure status is returned unchanged, keeping its message
                    // instead of the generic one.
                    return packageDownloadResult.Status;
                }
            }
            catch
            {
                // Any exception from the download or from opening the package ends here and
                // becomes a failure with a localized message.
                status.Success = false;
                status.Message = BraneTorEnvironment.JezykService.GetString("38");
            }

            return status;
        }
    }
}
