/*
 * Manages the forms of a package. It reorders a package's forms by short name when autosorting is
 * on, asks the forms web service for the newest version information of every form and its
 * attachments, closes a form through a reloader, and carries external attachment files and
 * configurations from one form to another. The server query first builds a tree of IdDrukIdWersja
 * records that mirrors the package's form tree. It then checks that the service endpoint can be
 * reached and sends the top-level records in one call. A failed connection is logged and yields
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Interfaces;
using DostawcaDrukowProject.Calculations;
using DrukProject.Entities.Package;
using System.Collections.ObjectModel;
using DostawcaDrukowProject.Calculations.Interfaces;
using Nordazo.FileSystemTools;
using DostawcaDrukowProject.Interfaces;
using StatusOperacji;
using StatusOperacji.Interfaces;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;
using DrukProject.ExternalAttachments.Entities;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.Interfejsy;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Calculations.Helpers;

namespace DostawcaDrukowProject.FormsManager
{
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        #region Private fields

        private readonly IFileDownloader fileDownloader;
        private readonly ApplicationInfo applicationInfo;

        private static FormsManager instance;

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the downloader and application info given by the caller; nothing is validated
        /// here, so null values are stored as given.
        /// </summary>
        public FormsManager(IFileDownloader fileDownloader, ApplicationInfo applicationInfo)
        {
            this.fileDownloader = fileDownloader;
            this.applicationInfo = applicationInfo;
        }

        #endregion

        #region Public methods

        internal void Reorder(ObservableCollection<PackageForm> formsCollection, Package package)
        {
            // Any exception during sorting is swallowed, so the collection may be left partly
            // reordered and the caller is not told.
            try
            {
                // Sorting happens only when the package has autosorting on and there are at least
                // two forms; a null package or collection leaves the order untouched.
                if (package != null && package.AutosortowanieZalacznikow && formsCollection != null && formsCollection.Any() && formsCollection.Count > 1)
                {
                    // OrderBy is stable, so forms with equal short names keep their relative
                    // order; the sorted list is a separate copy, so the moves below do not disturb
                    // it.
                    var orderedForms = formsCollection.OrderBy(x => x.NazwaSkrocona).ToList();

                    for (int i = 0; i < orderedForms.Count; i++)
                    {
                        // Moving items in place keeps the same ObservableCollection instance and
                        // raises move notifications. Example: [C, A, B] sorts to [A, B, C]; A
                        // moves from 1 to 0 giving [A, C, B], B moves from 2 to 1 giving [A, B,
                        // C], and C already sits at 2.
                        formsCollection.Move(formsCollection.IndexOf(orderedForms[i]), i);
                    }
                }
            }
            catch
            { }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Pobiera z serwera informacje o szablonach (wersja, odwołania do szablonów dodatkowych).
        /// </summary>
        /// <param name="package">Paczka</param>
        /// <param name="token">Token, za pomocą którego można przerwać pobieranie informacji</param>
        /// <returns>Informacje o formularzach</returns>
        public DrukiPaczkaInfo GetFormsInfoFromServer(Package package, CancellationToken token, IStatusLoggerWithSummary logger)
        {
            // Stays null unless a request is actually sent, so cancellation, a package without
            // forms and a failed connection all return null.
            DrukiPaczkaInfo result = null;

            // Pobranie dodatkowych drukow paczki
            IEnumerable<PackageForm> additionalFormsCollection = null;

            // The token is checked here and again just before the request; once the service call
            // starts, the token does not interrupt it.
            if (!token.IsCancellationRequested && package != null && package.PackageForms != null && package.PackageForms.Any())
            {
                // Every form of the package, the main one too, is checked; with none, no client is
                // created and null is returned.
                additionalFormsCollection = package.GetPackageForms();
            }

            if (additionalFormsCollection != null && additionalFormsCollection.Any())
            {
                // The client comes from the shared proxy and is disposed when the using block
                // ends, after the result has been read.
                using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    string serverUrl = (new Uri(client.Endpoint.Address.Uri.AbsoluteUri)).AbsoluteUri; // Uri(...).AbsoluteUri ÷ żeby uzyskać czysty adres serwera, bez żadnych suffixów
                    // The endpoint is probed first; on failure the status message is logged as
                    // unsuccessful and the service is not called.
                    Status connectionCheckStatus = ConnectionChecker.Instance.CheckConnection(serverUrl);

                    if (!connectionCheckStatus.Success)
                    {
                        logger.Log(false, connectionCheckStatus.Message);
                    }
                    else if (!token.IsCancellationRequested)
                    {
                        // Utworzenie listy drukow do sprawdzenia
                        var formsInfoToSend = FillDocumentsArrayToSend(package);

                        // The request holds every top-level form, with its attachments beneath it.
                        if (formsInfoToSend != null)
                        {
                            // The service receives a flat array of top-level records; nested
                            // attachments travel inside each record's Zalaczniki.
                            result = client.DrukiNajnowszaWersjaPliku(formsInfoToSend.ToArray());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow as the cancellable overload, with no cancellation checks.
        /// </summary>
        public DrukiPaczkaInfo GetFormsInfoFromServer(Package package, IStatusLoggerWithSummary logger)
        {
            DrukiPaczkaInfo result = null;

            // Pobranie dodatkowych drukow paczki
            IEnumerable<PackageForm> additionalFormsCollection = null;

            if (package != null && package.PackageForms != null && package.PackageForms.Any())
            {
                additionalFormsCollection = package.GetPackageForms();
            }

            if (additionalFormsCollection != null && additionalFormsCollection.Any())
            {
                using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    string serverUrl = (new Uri(client.Endpoint.Address.Uri.AbsoluteUri)).AbsoluteUri; // Uri(...).AbsoluteUri ÷ żeby uzyskać czysty adres serwera, bez żadnych suffixów
                    Status connectionCheckStatus = ConnectionChecker.Instance.CheckConnection(serverUrl);

                    if (!connectionCheckStatus.Success)
                    {
                        logger.Log(false, connectionCheckStatus.Message);
                    }
                    else
                    {
                        // Utworzenie listy drukow do sprawdzenia
                        var formsInfoToSend = FillDocumentsArrayToSend(package);

                        if (formsInfoToSend != null)
                        {
                            result = client.DrukiNajnowszaWersjaPliku(formsInfoToSend.ToArray());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Wypełnia i zwraca tabelę obiektów IdDrukIdWersja z informacjami o drukach w paczce
        /// </summary>
        /// <param name="package">Paczka</param>
        /// <returns>Tabela obiektów IdDrukIdWersja z informacjami o drukach w paczce</returns>
        private List<IdDrukIdWersja> FillDocumentsArrayToSend(Package package)
        {
            // Only top-level forms go into the returned list; a null package or one without forms
            // gives an empty list.
            var result = new List<IdDrukIdWersja>();
            if (package != null && package.PackageForms != null && package.PackageForms.Any())
            {
                // Pairs each source form with its record and is walked breadth-first, so a
                // parent's Zalaczniki is filled before its children are dequeued; the queue is
                // empty again before the next top-level form starts.
                var packageFormsTmp = new Queue<Tuple<PackageForm, IdDrukIdWersja>>();
                foreach (var form in package.PackageForms)
                {
                    var mainTmp = ConvertPackageFormToIdDrukIdWersja(form);
                    if (mainTmp != null)
                    {
                        result.Add(mainTmp.Item2);
                        packageFormsTmp.Enqueue(mainTmp);
                        while (packageFormsTmp.Any())
                        {
                            var parentTmp = packageFormsTmp.Dequeue();
                            if (parentTmp != null && parentTmp.Item1.PackageForms != null && parentTmp.Item1.PackageForms.Any())
                            {
                                // i counts only converted children, so a null child leaves a
                                // trailing slot unfilled. Example: A with children B and C, where
                                // B has child D, gives A.Zalaczniki = [B, C] and B.Zalaczniki =
                                // [D], with only A in the result.
                                int i = 0;
                                foreach (var parentChildren in parentTmp.Item1.PackageForms)
                                {
                                    var child = ConvertPackageFormToIdDrukIdWersja(parentChildren);
                                    if (child != null)
                                    {
                                        parentTmp.Item2.Zalaczniki[i] = child.Item2;
                                        packageFormsTmp.Enqueue(child);
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Konwerter PackageForm -> Tuple(PackageForm, IdDrukIdWersja)
        /// </summary>
        private Tuple<PackageForm, IdDrukIdWersja> ConvertPackageFormToIdDrukIdWersja(PackageForm packageForm)
        {
            if (packageForm != null)
            {
                // Guid carries the form's Id as text, alongside the server-side form and version
                // ids.
                var currentIdDrukWersja = new IdDrukIdWersja()
                {
                    IdDruk = packageForm.IdDrukSerwis,
                    IdWersja = packageForm.IdWersjaSerwis,
                    Guid = packageForm.Id.ToString()
                };

                if (packageForm.PackageForms != null && packageForm.PackageForms.Any())
                {
                    // The array is sized to the number of child forms so the caller can fill it by
                    // index; for a form without children it is not assigned here.
                    currentIdDrukWersja.Zalaczniki = new IdDrukIdWersja[packageForm.PackageForms.Count];
                }

                return new Tuple<PackageForm, IdDrukIdWersja>(packageForm, currentIdDrukWersja);
            }
            // Null is returned only for a null form, and callers skip it.
            return null;
        }

        /// <summary>
        /// Zamyka wskazany druk (formę).
        /// </summary>
        public void PackageFormClose(IPackageFormReloader packageFormReloader, PackageForm packageFormToClose)
        {
            // Closing is delegated entirely to the given reloader.
            packageFormReloader.PackageFormClose(packageFormToClose);
        }

        #endregion

        #region Sprowadzenie wersji szablonów

        private void UpdateAdditionalData(Package package, PackageForm oldForm, PackageForm newForm, string oldFormFilesFolder)
        {
            // The source is the external-attachments subfolder inside the old form's extracted
            // folder in the package.
            string sourceFolder = ExternalAttachmentsInformation.GetExternalAttachmentsFolderPath(package.GetPathToExtractedFormFolder(oldForm));

            // Files are copied only if that folder exists; otherwise the target folder is left as
            // it was.
            if (Directory.Exists(sourceFolder))
            {
                string targetFolder = ExternalAttachmentsInformation.GetExternalAttachmentsFolderPath(oldFormFilesFolder);
                FileSystemTool.DirectoryCopy(sourceFolder, targetFolder, true);
            }

            // The configurations are replaced even when no files were copied, using a clone made
            // by ObjectCopier.CloneJson instead of the new form's collection itself.
            oldForm.ExternalAttachmentsInformation.Configurations = ObjectCopier.ObjectCopier.CloneJson<ObservableCollection<ExternalAttachmentsConfiguration>>(newForm.ExternalAttachmentsInformation.Configurations);
        }

        #endregion
    }
}
