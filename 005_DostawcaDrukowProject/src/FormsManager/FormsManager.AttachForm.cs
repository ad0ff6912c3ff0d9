/*
 * Attaches a related form under a parent form in a package, but only after checking the attachment
 * limit, the server connection and the newest form version reported by the web service. A web
 * service client stays open for all the server work. A new PackageForm is built from the related
 * element, and PackageFormUpdateInfo decides whether that form still exists and is still an
 * attachment. If it is not, stale data is stripped from the parent. If it is,
 * UpdatePackageFormInfoFromOnlineFormDataAsync refreshes the package, and the form is added and
 * reordered only when the logger reports no error. Every failure is reported through the logger
 * and gives a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsManager.Texts;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;
using Nordazo.InternetConnection;
using StatusOperacji;
using StatusOperacji.Interfaces;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;

namespace DostawcaDrukowProject.FormsManager
{
    public partial class FormsManager : IPackageFormsManipulator, IDocumentServerInfoProvider
    {
        #region Pobieranie i aktualizacja informacji o formularzach

        /// <summary>
        /// Podłącza jako formularz dodatkowy
        /// </summary>
        /// <param name="package"></param>
        /// <param name="parentForm"></param>
        /// <param name="relatedFormToAttach"></param>
        /// <param name="formsProvider"></param>
        /// <param name="logger"></param>
        /// <param name="licenseIsCommercial"></param>
        /// <returns></returns>
        public async Task<PackageForm> AttachForm(Package package, DrukProject.Entities.Package.PackageForm parentForm, IGeneralFormsContainerRelatedElement relatedFormToAttach, ICalculationsFormsProvider formsProvider,
            IStatusLoggerWithSummary logger, bool licenseIsCommercial)
        {
            // Stays null on every path except a successful attach, so callers must treat null as
            // "not attached".
            DrukProject.Entities.Package.PackageForm FinalAttachedFormToReturn = null;

            if (parentForm != null)
            {
                if (relatedFormToAttach != null)
                {
                    logger.Log(true, FormsManagerTexts.AttachingFormIsInProgress(relatedFormToAttach.NazwaSkroconaNazwaPelna));

                    try
                    {
                        //sprawdzanie czy można jeszcze dodać formularz
                        if (relatedFormToAttach.HowManyTimes != 0)
                        {
                            // A HowManyTimes of zero skips this check and means no limit.
                            // Otherwise, a HowManyTimes of 2 with two copies already attached
                            // under the same IdDrukSerwis gives 2 <= 2, so the attach is refused.
                            if (relatedFormToAttach.HowManyTimes <= parentForm.CountAttachedForms(relatedFormToAttach.IdDrukSerwis))
                            {
                                logger.Log(false, FormsManagerTexts.ErrorRelatedFormIsAttachedMaximumNumberOfTimes);
                                return FinalAttachedFormToReturn;
                            }
                        }

                        // Poniższy using ma znaczenie w celu zwolnienia zasobów klienta web service
                        using (NordazoDrukiPortTypeClient WebServiceClient = DrukiWebServiceConnectionProxy.Instance.GetClient())
                        {
                            // The endpoint is checked before any service call, so an unreachable
                            // server ends here with the checker's message.
                            ConnectionChecker Connection = ConnectionChecker.Instance;

                            StatusOperacji.Status StatusProbyPolaczenia = Connection.CheckConnection(WebServiceClient.Endpoint.Address.Uri.AbsoluteUri);

                            if (!StatusProbyPolaczenia.Success)
                            {
                                logger.Log(false, FormsManagerTexts.BladSerwerBrakPolaczenia + Environment.NewLine + StatusProbyPolaczenia.Message);
                                return FinalAttachedFormToReturn;
                            }

                            logger.Log(true, FormsManagerTexts.GettingFormInfoFromServer);

                            //próba pobrania najnowszej wersji formularza z serwera
                            IdDrukIdWersja DrukSerwis = new IdDrukIdWersja();
                            DrukSerwis.IdDruk = relatedFormToAttach.IdDrukSerwis;
                            DrukSerwis.IdWersja = relatedFormToAttach.IdWersjaSerwis;
                            // Because of the outer null check, the second argument is always true
                            // at this point.
                            DrukPaczkaInfo WebServiceFormInfo = WebServiceClient.DrukNajnowszaWersjaPliku(DrukSerwis, parentForm != null);

                            if (WebServiceFormInfo == null)
                            {
                                logger.Log(false, FormsManagerTexts.ErrorGettingFormInfo);
                                return FinalAttachedFormToReturn;
                            }

                            // A non-null reply can still be a failure; its Komunikat is added to
                            // the logged error.
                            if (!WebServiceFormInfo.Status)
                            {
                                logger.Log(false, FormsManagerTexts.ErrorGettingFormInfo + Environment.NewLine + WebServiceFormInfo.Komunikat);
                                return FinalAttachedFormToReturn;
                            }

                            // This copy of the related element is what gets refreshed, added to
                            // the parent and returned. The element passed in is not added itself.
                            PackageForm requestFormParams = new PackageForm(relatedFormToAttach);
                            requestFormParams.PackAllFiles = true;

                            Update.PackageFormUpdateInfo WypelnianieInformacjiOAktualnosci = new Update.PackageFormUpdateInfo();
                            // Compares the requested form with the server data and sets the flags
                            // read next, including FormDoesntExist and NoLongerAttachment.
                            WypelnianieInformacjiOAktualnosci.GenerateUpdateInfo(requestFormParams, WebServiceFormInfo);

                            if (WypelnianieInformacjiOAktualnosci.FormDoesntExist || WypelnianieInformacjiOAktualnosci.NoLongerAttachment)
                            {
                                // The form is removed from the parent's list of related forms, so
                                // it is no longer offered for attaching.
                                if (parentForm.RelatedForms != null && parentForm.RelatedForms.Any())
                                {
                                    parentForm.RemoveRelatedForm(relatedFormToAttach);
                                }

                                if (parentForm.PackageForms != null && parentForm.PackageForms.Any())
                                {
                                    // Matches on both the service id and the version id, so copies
                                    // of other versions of the same form are left unchanged.
                                    IEnumerable<PackageForm> AttachedSameForms = parentForm.PackageForms.Where(x => x.IdDrukSerwis == relatedFormToAttach.IdDrukSerwis && x.IdWersjaSerwis == relatedFormToAttach.IdWersjaSerwis);

                                    foreach (PackageForm AttachedForm in AttachedSameForms)
                                    {
                                        // Already-attached copies keep their place but are marked
                                        // with the server's verdict, and their own related forms
                                        // are cleared.
                                        AttachedForm.DoesntExist = WypelnianieInformacjiOAktualnosci.FormDoesntExist;
                                        AttachedForm.NoLongerAttachment = WypelnianieInformacjiOAktualnosci.NoLongerAttachment;

                                        if (AttachedForm.RelatedForms != null && AttachedForm.RelatedForms.Any())
                                        {
                                            AttachedForm.RelatedForms.Clear();
                                        }
                                    }
                                }

                                logger.Log(false, FormsManagerTexts.ErrorTryingToAttachNonExistentRelatedForm);
                                return FinalAttachedFormToReturn;
                            }

                            // The form is added below only if the logger shows no error after this
                            // update.
                            await UpdatePackageFormInfoFromOnlineFormDataAsync(package, formsProvider, logger, WypelnianieInformacjiOAktualnosci, licenseIsCommercial);

                            if (logger.ThereWasError)
                            {
                                logger.Log(false, FormsManagerTexts.FormHasNotBeenAttached);
                            }
                            else
                            {
                                parentForm.PackageForms.Add(requestFormParams);
                                // Reorder runs after the add so the new form takes its place in
                                // the parent's collection, ordered with regard to the package.
                                Reorder(parentForm.PackageForms, package);
                                FinalAttachedFormToReturn = requestFormParams;
                                logger.Log(true, FormsManagerTexts.FormHasBeenAttached);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The full exception text, stack trace included, goes to the logger, and
                        // the result stays null.
                        logger.Log(false, e.ToString());
                    }
                }
                else
                {
                    // No related form was given, so nothing is attached and null is returned.
                    logger.Log(false, FormsManagerTexts.ErrorNullRelatedFormWhenAttaching);
                }
            }
            else
            {
                // Without a parent form there is nothing to attach to, so none of the other checks
                // run.
                logger.Log(false, FormsManagerTexts.ErrorNullParentFormWhenAttaching);
            }

            return FinalAttachedFormToReturn;
        }

        #endregion
    }
}
