/*
 * Keeps a lazily filled cache of open forms (OtwartyDruk) for the forms held in a package
 * container, and serves them to callers and to the calculation engine. A form is opened on first
 * request through DrukPobierz or DodajDrukDoZbioru. Many queries first call LoadAllPackageForms,
 * so that every package form is open before they search, validate or import. The container's
 * collection-changed event drops cached forms that have left the package and recalculates the
 * rest. Each open form's change event marks its package element as modified and is raised again as
 * ThereAreChangesToSaveEvent. One FormsCalculator and one FormsChangesRegistry are shared with the
 * open forms, and calculations can be suspended with a nesting counter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using WPFMessages;

using DrukProject;
using DrukProject.Enums;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Import.Subjects;
using DrukProject.ExternalAttachments.Entities;

using StatusOperacji;
using DesignerCanvasProject;

using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.FormsChanges;
using DostawcaDrukowProject.FormsDependency.Interfaces;
using DostawcaDrukowProject.FormsDependency.Enums;
using DostawcaDrukowProject.FormsDependency;

using DostawcaDrukowProject.Events;
using DostawcaDrukowProject.Interfaces;

namespace DostawcaDrukowProject.Entities
{
    public abstract class DostawcaDrukow : MarshalByRefObject, IFormsProvider, ICalculationsFormsProvider
    {
        #region Fields

        public bool PackageFailedToDeserialize { get; set; } = false;
        public bool LoadPackagesInSilentMode { get; set; } = false;
        public bool RemoveExtractedFormsFiles { get; protected set; }

        /// <summary>
        /// Set from the constructor's forceDisplayingAsReadOnly argument; when true, every form
        /// opened by DodajDrukDoZbioru is shown read-only.
        /// </summary>
        private readonly bool IsImportFunctionality;
        /// <summary>
        /// Set from the constructor's licenseIsCommercial argument. It is passed to each
        /// OtwartyDruk and decides whether commercial-only forms become read-only.
        /// </summary>
        private readonly bool IsProductionMode;
        private readonly ApplicationInfo applicationInfo;
        /// <summary>
        /// Only passed through by the IFormsDependencyRegistry methods below; no other member here
        /// reads it.
        /// </summary>
        private readonly IFormsDependencyRegistry FormsDependencies;
        /// <summary>
        /// The same registry instance is given to the FormsCalculator and to every OtwartyDruk, so
        /// changes recorded by a form are visible to the shared calculator.
        /// </summary>
        private readonly FormsChangesRegistry FormsChangesRegistry;
        /// <summary>
        /// Cache of opened forms keyed in practice by IdentyfikatorDruku; DodajDrukDoZbioru checks
        /// JestDruk before adding, so each package form id appears at most once, which
        /// DrukPobierz's Single call relies on. The list order is the order that
        /// ZmienKolejnoscOtwartychDrukow rearranges.
        /// </summary>
        private readonly List<OtwartyDruk> OpenedForms;
        /// <summary>
        /// Reports only forms already opened into the cache, not forms that exist in the package
        /// but were never requested.
        /// </summary>
        public bool HasForms => (OpenedForms != null && OpenedForms.Any());

        protected IGeneralFormsContainer GeneralFormsContainer { get; set; }

        /// <summary>
        /// Backing delegate for ThereAreChangesToSaveEvent; RaiseChangesToSaveEvent copies it to a
        /// local before invoking so a concurrent unsubscribe cannot null it between the check and
        /// the call.
        /// </summary>
        private EventHandler _changesToSave;
        
        public event EventHandler ThereAreChangesToSaveEvent
        {
            add
            {
                // Lock-free subscribe: read the current delegate, build the combined one, and swap
                // it in only if nobody replaced the field meanwhile; otherwise CompareExchange
                // returns the newer value and the loop retries, so concurrent subscriptions are
                // not lost.
                var eventHandler = _changesToSave;
                EventHandler x;
                do
                {
                    x = eventHandler;
                    EventHandler newValue = (EventHandler)Delegate.Combine(x, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _changesToSave, newValue, x);
                }
                while (eventHandler != x);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the delegate unchanged and the loop ends after one pass.
                var eventHandler = _changesToSave;
                EventHandler x;
                do
                {
                    x = eventHandler;
                    EventHandler newValue = (EventHandler)Delegate.Remove(x, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _changesToSave, newValue, x);
                }
                while (eventHandler != x);
            }
        }
        
        public ZestawienieJPKFAProxy ZestawienieJPKFAProxy { get; set; }
        public JPK_PKPiRProxy JPK_PKPiRProxy { get; set; }
        public JPK_EWPProxy JPK_EWPProxy { get; set; }
        /// <summary>
        /// Supplies the Druk object for a container element when DodajDrukDoZbioru builds an
        /// OtwartyDruk; a null result makes that open fail.
        /// </summary>
        protected abstract Druk GetFormObject(IGeneralFormsContainerElement element);
        public abstract StatusOperacji.Status SaveFormsData();
        public abstract bool CanOperateOnFinancialStatement();
        public abstract bool IsFinancialStatementForSamorzadowyZakladBudzetowy();
        public abstract bool IsSendingFinancialStatementToKASIsDisabled();
        public abstract bool IsGeneratingFinancialStatementForKRSDisabled();
        public abstract bool FinancialStatementHaveFormulas();
        public abstract IGeneralFormsContainer GetFormsContainer();

        /// <summary>
        /// Canvas given to every OtwartyDruk created here; it comes from the constructor's
        /// warstwaKontrolkiDruku argument.
        /// </summary>
        private DesignerCanvas workingDesignerCanvas { get; set; }
        
        private bool trwaZamykanieOknaProgramu = false;
        public bool TrwaZamykanieOknaProgramu
        {
            get => trwaZamykanieOknaProgramu;
            set
            {
                // An unchanged value returns early, so open forms are not touched again when the
                // same flag is set twice.
                if (trwaZamykanieOknaProgramu == value)
                    return;

                trwaZamykanieOknaProgramu = value;

                // The new value is pushed to each form that is already open; forms opened later
                // are not given it by DodajDrukDoZbioru.
                if (this.OpenedForms.Any())
                {
                    foreach (OtwartyDruk openedForm in OpenedForms)
                        openedForm.TrwaZamykanieOknaProgramu = value;
                }
            }
        }
        #endregion

        #region Constructors

        protected DostawcaDrukow(IGeneralFormsContainer generalFormsContainer, DesignerCanvas warstwaKontrolkiDruku, bool licenseIsCommercial, bool forceDisplayingAsReadOnly, ApplicationInfo applicationInfo)
        {
            // Registries are created before the calculator because FormsCalculator takes this
            // provider and the changes registry in its constructor.
            this.FormsDependencies = new FormsDependencyRegistry();
            this.FormsChangesRegistry = new FormsChangesRegistry();
            this.FormsCalculator = new FormsCalculator(this, this.FormsChangesRegistry);

            this.IsProductionMode = licenseIsCommercial;
            this.IsImportFunctionality = forceDisplayingAsReadOnly;
            this.OpenedForms = new List<OtwartyDruk>();

            this.GeneralFormsContainer = generalFormsContainer;
            // Removing before adding keeps the handler from being attached twice to the same
            // container, which would run the removal and full recalculation twice per change.
            this.GeneralFormsContainer.PackageFormsCollectionHasChanged -= this.FormsCollection_CollectionChanged;
            this.GeneralFormsContainer.PackageFormsCollectionHasChanged += this.FormsCollection_CollectionChanged;

            this.workingDesignerCanvas = warstwaKontrolkiDruku;
            this.applicationInfo = applicationInfo;
        }

        #endregion

        #region IFormsProvider


        /// <summary>
        /// Checks only the open-form cache; it never opens anything, so a form that exists in the
        /// package but was not requested yet gives false.
        /// </summary>
        public bool JestDruk(Guid identyfikator) =>
            (this.OpenedForms != null) && this.OpenedForms.Any(x => x.IdentyfikatorDruku == identyfikator);

        private void FormsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Pobranie listy identyfikatorow wszystkich formularzy w pakiecie i wykasowanie tych, ktorych nie ma w pakiecie
            var packageFormsIds = this.GeneralFormsContainer.GetPackageForms().Select(x => x.Id);

            // Ids that are open but no longer in the package, e.g. open {A, B, C} with package {A,
            // C} gives {B}, which is then closed and dropped from the cache.
            var deletedFormIds = this.OpenedForms.Select(x => x.IdentyfikatorDruku).ToList().Except(packageFormsIds).ToList();
            if (deletedFormIds.Any())
            {
                foreach (Guid packageFormId in deletedFormIds)
                {
                    if (this.JestDruk(packageFormId))
                        this.DrukUsun(packageFormId);
                }
            }

            // Recalculating also opens every package form through LoadAllPackageForms, so forms
            // newly added to the container are cached here too.
            var formTaskResult = this.PrzeliczWszystkieDruki();

            if (!formTaskResult.Success)
            {
                // Errors are shown against the application's main window, so this handler assumes
                // it runs where Application.Current is available.
                var mainWindow = Application.Current.MainWindow;
                
                Error.Show(formTaskResult.Message, formTaskResult.Details, mainWindow);
                return;
            }
        }

        /// <summary>
        /// Opens one package form and caches it in OpenedForms. Returns success without doing
        /// anything if it is already open. Main forms get GLOWNY and all
        /// others ZALACZNIK; CanImportSubjectDataToForm depends on that kind.
        /// </summary>
        private StatusOperacji.Status DodajDrukDoZbioru(Guid identyfikatorDruku)
        {
            // Initial value is overwritten by the IsMainForm branch below before it is used.
            DrukProject.Enums.RodzajDeklaracji rodzaj = DrukProject.Enums.RodzajDeklaracji.GLOWNY;
            StatusOperacji.Status result = new StatusOperacji.Status(true);

            // Already open: success is returned and no second OtwartyDruk is built, which keeps
            // ids unique in the cache.
            if (this.JestDruk(identyfikatorDruku))
                return result;

            IGeneralFormsContainerElement formsContainerElement = this.GeneralFormsContainer.GetPackageForm(identyfikatorDruku);
            // jesli w kontenerze nie ma elementu, ktory ma sie otworzyc, to wychodzimy z metody
            if (formsContainerElement == null)
            {
                result.Success = false;
                result.Message = Texts.Errors.Error_InitializingOpenedForm(identyfikatorDruku);
                return result;
            }

            if (this.GeneralFormsContainer.IsMainForm(formsContainerElement))
            {
                rodzaj = DrukProject.Enums.RodzajDeklaracji.GLOWNY;
            }
            else
            {
                rodzaj = DrukProject.Enums.RodzajDeklaracji.ZALACZNIK;
            }

            // The Druk comes from the abstract GetFormObject, so what is loaded depends on the
            // concrete provider.
            OtwartyDruk openedForm = new OtwartyDruk(this, formsContainerElement, this.GetFormObject(formsContainerElement),this.FormsChangesRegistry,this.workingDesignerCanvas, rodzaj, this.IsProductionMode, this.applicationInfo);

            if (openedForm.Druk == null)
            {
                result.Success = false;
                result.Message = Texts.Errors.Error_InitializingOpenedForm(formsContainerElement.NameToDisplay);
                // A form without a Druk is closed at once and never enters the cache, so the
                // JestDruk check in callers sees it as not opened.
                openedForm.RozpocznijZamykanieDruku(RemoveExtractedFormsFiles);
                return result;
            }

            // The status from initializing calculations becomes the result, yet the form is still
            // cached and loaded below even when that status reports failure.
            result = openedForm.InicjujObliczeniaWFormie();

            if (!this.JestDruk(openedForm.IdentyfikatorDruku))
                this.OpenedForms.Add(openedForm);

            // Saved data is loaded while calculations are suspended so that setting each stored
            // value does not start a calculation; ResumeCalculations in finally clears the
            // suspension even if loading throws, and runs one Calculate when the counter drops to
            // zero.
            try
            {
                this.SuspendCalculations();
                formsContainerElement.LoadSavedData(openedForm.Druk);
            }
            finally
            {
                this.ResumeCalculations();
            }

            // Subscribed only after loading saved data; DrukUsun and Posprzataj remove this
            // handler when the form is closed.
            openedForm.DrukPojawilySieZmianyDoZapisaniaEvent += this.OtwartyDruk_ThereAreChangesToSaveEvent;

            // Read-only when the provider is in import mode, or when the form is commercial-only
            // and the license is not commercial; e.g. a commercial-only form with IsProductionMode
            // false is read-only even outside import mode.
            openedForm.DisplayAsReadOnly = this.IsImportFunctionality || (openedForm.Druk.DrukTylkoWWersjiKomercyjnej && !this.IsProductionMode);

            return result;
        }

        private void OtwartyDruk_ThereAreChangesToSaveEvent(object sender, DrukPojawilySieZmianyDoZapisaniaEventArgs e)
        {
            // The package element is looked up again by id, so a form whose element has already
            // left the container only raises the event without marking anything.
            IGeneralFormsContainerElement packageForm = this.GeneralFormsContainer.GetPackageForm(e.IdentyfikatorDruku);
            if (packageForm != null)
                packageForm.DrukBylModyfikowany = true;

            this.RaiseChangesToSaveEvent();
        }

        private void RaiseChangesToSaveEvent()
        {
            var handler = this._changesToSave;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Convenience overload that discards the status; callers see only a null result on
        /// failure.
        /// </summary>
        public OtwartyDruk DrukPobierz(Guid identyfikatorDruku) =>
            DrukPobierz(identyfikatorDruku, out var status);

        public OtwartyDruk DrukPobierz(Guid identyfikatorDruku, out StatusOperacji.Status status)
        {
            if (!JestDruk(identyfikatorDruku))
            {
                // Not cached yet, so the form is opened now; the second JestDruk check catches
                // every failure path of DodajDrukDoZbioru, because those paths never add the form.
                status = DodajDrukDoZbioru(identyfikatorDruku);
                if (!JestDruk(identyfikatorDruku))
                {
                    status.Success = false;
                    status.Message = DostawcaDrukowProject.Texts.Errors.Error_InitializingOpenedForm(identyfikatorDruku);
                    return null;
                }
            }
            else
            {
                status = new Status(true);
            }

            // At this point exactly one cached form has this id, so Single succeeds.
            return this.OpenedForms.Single(x => x.IdentyfikatorDruku == identyfikatorDruku);
        }

        public OtwartyDruk GetOpenedFormByPackageFormId(Guid packageFormId, out StatusOperacji.Status status) =>
            this.DrukPobierz(packageFormId, out status);

        public void Posprzataj()
        {
            // The container subscription is removed only when at least one form was open; with an
            // empty cache this method does nothing at all.
            if (this.OpenedForms.Any())
            {
                foreach (OtwartyDruk od in this.OpenedForms)
                {
                    // Each form is closed before its change handler is detached, so changes raised
                    // while closing still reach this provider.
                    od.RozpocznijZamykanieDruku(RemoveExtractedFormsFiles);

                    od.DrukPojawilySieZmianyDoZapisaniaEvent -= this.OtwartyDruk_ThereAreChangesToSaveEvent;
                }
                
                this.GeneralFormsContainer.PackageFormsCollectionHasChanged -= this.FormsCollection_CollectionChanged;
                this.OpenedForms.Clear();
            }
        }

        public void DrukUsun(Guid identyfikatorDruku)
        {
            if (!JestDruk(identyfikatorDruku))
                return;

            // Already known to be cached, so DrukPobierz only looks it up and never opens anything
            // here.
            OtwartyDruk openedForm = this.DrukPobierz(identyfikatorDruku);

            openedForm.DrukPojawilySieZmianyDoZapisaniaEvent -= this.OtwartyDruk_ThereAreChangesToSaveEvent;

            openedForm.RozpocznijZamykanieDruku(RemoveExtractedFormsFiles);

            this.OpenedForms.Remove(openedForm);
        }

        public StatusOperacji.Status ZmienKolejnoscOtwartychDrukow(PackageForm packageToMove, int newIndex)
        {
            StatusOperacji.Status value = new StatusOperacji.Status(true);

            try
            {
                // Calling DrukPobierz opens the form if it was not open, so the form is in the
                // cache before its index is taken.
                var formToMove = this.DrukPobierz(packageToMove.Id);

                int oldIndex = this.OpenedForms.IndexOf(formToMove);
                
                // newIndex is an offset from the current position, not a target index. With 5 open
                // forms, a form at 1 and offset 2 moves to 3; offset 3 gives 4, which is not below
                // Count - 1, so nothing moves and success is returned.
                if (oldIndex + newIndex >= this.OpenedForms.Count - 1 || oldIndex + newIndex < 0)
                    return value;

                this.OpenedForms.RemoveAt(oldIndex);
                this.OpenedForms.Insert(oldIndex + newIndex, formToMove);
            }
            catch (Exception ex)
            {
                value.Success = false;
                value.Message = ex.Message;
            }

            return value;
        }

        public StatusOperacji.Status PrzeliczWszystkieDruki()
        {
            // Every package form is opened first; if any fails to open, no form is recalculated.
            StatusOperacji.Status value = LoadAllPackageForms();

            if (!value.Success)
                return value;

            if (this.OpenedForms.Any() == false)
                return value;

            foreach (OtwartyDruk form in this.OpenedForms)
            {
                // A failing form does not stop the loop; each failure appends its message and
                // details, so the result lists all forms that failed.
                StatusOperacji.Status tempStatus = form.ObliczeniaPrzelicz();
                if (!tempStatus.Success)
                {
                    value.Success = false;
                    value.Message = Texts.Errors.Error_CalculatingForms_Exception;
                    // value.Details starts empty here, so the joined text begins with a line
                    // break.
                    value.Details = string.Join(Environment.NewLine, value.Details, tempStatus.Message, tempStatus.Details);
                }
            }

            return value;
        }

        public StatusOperacji.Status DrukStronaDaneWyczysc(Guid formId, int pageNumber)
        {
            StatusOperacji.Status value = new StatusOperacji.Status(true);
            
            if (!this.JestDruk(formId))
            {
                // The form is opened on demand; when opening fails, its status is returned and
                // nothing is cleared.
                value = this.DodajDrukDoZbioru(formId);

                if (!this.JestDruk(formId))
                    return value;
            }

            // A page number the form does not have yields null and nothing is cleared, while
            // success is still returned.
            this.DrukPobierz(formId).Druk.StronaPobierz(pageNumber)?.CleanControlsData();

            return value;
        }

        public void DrukiDaneWyczysc(List<Guid> identyfikatoryDrukow)
        {
            // The status of each form is dropped, so a form that fails to open is skipped
            // silently.
            identyfikatoryDrukow.ForEach(x => DrukDaneWyczysc(x));
        }

        public StatusOperacji.Status DrukDaneWyczysc(Guid identyfikatorDruku)
        {
            StatusOperacji.Status value = new StatusOperacji.Status(true);
            
            if (!this.JestDruk(identyfikatorDruku))
            {
                value = this.DodajDrukDoZbioru(identyfikatorDruku);

                if (!this.JestDruk(identyfikatorDruku))
                    return value;
            }

            this.DrukPobierz(identyfikatorDruku).Druk.CleanControlsData();

            return value;
        }

        public void AdditionalInformationEntriesClear(List<PackageForm> packagesToClear)
        {
            if (packagesToClear == null || packagesToClear.Any() == false)
                return;

            // Clears the entries held in the package forms themselves; open forms are neither
            // opened nor recalculated here.
            packagesToClear.ForEach(x => x.FinancialStatementAdditionalInformation.Entries.Clear());
        }

        public void ExternalAttachmentsInformationEntriesClear(List<PackageForm> packagesToClear)
        {
            if (packagesToClear == null || packagesToClear.Any() == false)
                return;
                
            packagesToClear.ForEach(x => x.ExternalAttachmentsInformation.Entries.Clear());
        }

        /// <summary>
        /// Each string is parsed with new Guid(string), which throws FormatException for text that
        /// is not a GUID, so a bad entry stops the loop part way.
        /// </summary>
        public void ExternalAttachmentsInformationEntriesClear(PackageForm packageToClear, List<string> fileGuidsToClear)
        {
            if (packageToClear == null || fileGuidsToClear == null || fileGuidsToClear.Any() == false)
                return;

            foreach (string fileGuid in fileGuidsToClear)
                packageToClear.ExternalAttachmentsInformation.RemoveEntry(packageToClear, new Guid(fileGuid));
        }
        
        public StatusOperacji.Status CheckIfFormsCanBeValidated()
        {
            // Starts as failure with the no-validation message, so an empty package, or one where
            // no form is validatable, reports that message.
            var valueResult = new StatusOperacji.Status(false, Texts.Errors.Error_CantRunValidationBecauseThereIsNoFormWithValidation);

            if (this.GeneralFormsContainer == null)
                return valueResult;

            foreach (IGeneralFormsContainerElement packageFormContainerElement in this.GeneralFormsContainer.GetPackageForms())
            {
                // Stops at the first form found validatable; forms before it were opened through
                // DrukPobierz on the way.
                if (valueResult.Success)
                    break;
                    
                OtwartyDruk openedForm = this.DrukPobierz(packageFormContainerElement.Id);
                
                if (openedForm == null || openedForm.Druk?.DrukWalidacja == null || !openedForm.Druk.DrukWalidacja.DrukWalidowalny)
                    continue;
                
                valueResult.Success = true;
                valueResult.Message = string.Empty;
            }

            if (valueResult.Success == false) // Funkcjonalnosc walidacji jest niedostepna dla zadnego formularza w pakiecie
                return valueResult;

            // Only after a validatable form is found are all the package forms opened, so
            // calculations can be checked for the whole package.
            StatusOperacji.Status tempStatus = LoadAllPackageForms();
            if (tempStatus.Success == false)
            {
                valueResult.Success = false;
                valueResult.Message = Texts.Errors.Error_CantRunValidationBecauseOfCalculationsLoadingErrors;
                valueResult.Details = string.Join(Environment.NewLine, tempStatus.Message, tempStatus.Details);
                return valueResult;
            }

            // Opening can succeed while a form's calculations did not load; one such form blocks
            // validation for the whole package.
            if (this.OpenedForms.Any(x => x.CalculationsAreLoaded == false))
            {
                valueResult.Success = false;
                valueResult.Message = Texts.Errors.Error_CantRunValidationBecauseOfCalculationsLoadingErrors; 
                valueResult.Details = string.Join(Environment.NewLine, tempStatus.Message, tempStatus.Details);
                return valueResult;
            }

            return valueResult;
        }
        
        public StatusOperacji.Status CheckIfFormsVatStatusCanBeValidated()
        {
            // Same flow as CheckIfFormsCanBeValidated, but it looks at the VAT-status flag and
            // breaks right after the first match.
            StatusOperacji.Status result = new Status(false, Texts.Errors.Error_CantRunVatStatusValidationBecauseThereIsNoFormWithValidation);
            
            if (GeneralFormsContainer != null)
            {
                foreach (var packageForm in GeneralFormsContainer.GetPackageForms())
                {
                    OtwartyDruk openedForm = DrukPobierz(packageForm.Id);
                    if (openedForm == null || openedForm.Druk == null || openedForm.Druk.DrukWalidacja == null || !openedForm.Druk.DrukWalidacja.DruMozeBycSprawdzonyStatusVat)
                        continue;
                    
                    result.Success = true;
                    result.Message = string.Empty;
                    break;
                }
            }

            if (result.Success == false) //Funkcjonalnosc walidacji jest niedostepna dla zadnego formularza w pakiecie
                return result;

            StatusOperacji.Status tempStatus =  LoadAllPackageForms();
            if (tempStatus.Success == false)
            {
                result.Success = false;
                result.Message = Texts.Errors.Error_CantRunStatusVatValidationBecauseOfCalculationsLoadingErrors;
                result.Details = string.Join(Environment.NewLine, tempStatus.Message, tempStatus.Details);
                return result;
            }

            if (OpenedForms.Any(x => x.CalculationsAreLoaded == false))
            {
                result.Success = false;
                result.Message = Texts.Errors.Error_CantRunStatusVatValidationBecauseOfCalculationsLoadingErrors;
                result.Details = string.Join(Environment.NewLine, tempStatus.Message, tempStatus.Details);
                return result;
            }

            return result;
        }

        public OtwartyDruk GetBaseForm(Druk form, out StatusOperacji.Status status)
        {
            OtwartyDruk retOtwartyDruk = null;
            
            // Opens every package form, then finds the open form by reference to this Druk object,
            // not by id.
            status = LoadAllPackageForms();
            if (status.Success && OpenedForms != null && OpenedForms.Any())
            {
                retOtwartyDruk = OpenedForms.FirstOrDefault(x => x.Druk != null && x.Druk == form);
            }

            return retOtwartyDruk;
        }
        
        /// <summary>
        /// Overload with no version filter.
        /// </summary>
        public OtwartyDruk GetBaseForm(Druk form, Guid formId, out StatusOperacji.Status status)
        {
            return (GetBaseForm(form, formId, null, out status));
        }
        
        public OtwartyDruk GetBaseForm(Druk form, Guid formId, int? formVersion, out StatusOperacji.Status status)
        {
            OtwartyDruk retOtwartyDruk = null;
            List<OtwartyDruk> formsToCheck = null;
            
            status = LoadAllPackageForms();
            if (status.Success == true)
            {
                // The open form holding this Druk is the base; only its child elements in the
                // container are searched for formId.
                OtwartyDruk baseForm = GetBaseForm(form, out status);
                if (baseForm != null)
                {
                    IGeneralFormsContainerElement baseFormContainerElement = GeneralFormsContainer.GetPackageForm(baseForm.IdentyfikatorDruku);

                    if (baseFormContainerElement != null)
                    {
                        IEnumerable<IGeneralFormsContainerElement> baseFormContainerChildren = GeneralFormsContainer.GetPackageChildren(baseFormContainerElement.Id);
                        if (baseFormContainerChildren != null && baseFormContainerChildren.Any())
                        {
                            formsToCheck = new List<OtwartyDruk>();
                            foreach (var childContainerElement in baseFormContainerChildren)
                            {
                                // Children are matched to open forms by package id;
                                // LoadAllPackageForms above is what makes them all open.
                                formsToCheck.Add(OpenedForms.FirstOrDefault(x => x.IdentyfikatorDruku == childContainerElement.Id));
                            }

                            if (status.Success == true && formsToCheck.Any())
                            {
                                // With a version, both Druk id and Wersja must match; the first
                                // matching child is returned, or null.
                                if (formVersion != null)
                                    retOtwartyDruk = formsToCheck.FirstOrDefault(x => x.Druk != null && x.Druk.Id == formId && x.Druk.Wersja == formVersion.Value);
                                else
                                    retOtwartyDruk = formsToCheck.FirstOrDefault(x => x.Druk != null && x.Druk.Id == formId);
                            }
                        }
                    }
                }
            }

            return retOtwartyDruk;
        }
        
        public IEnumerable<ICalculationOpenedForm> GetBaseForms(Guid formId, out StatusOperacji.Status status)
        {
            List<OtwartyDruk> retOtwartyDruk = new List<OtwartyDruk>();
            
            status = LoadAllPackageForms();
            if (status.Success == true && OpenedForms != null && OpenedForms.Any())
            {
                // Searches every open form in the package, not only the children of a base form;
                // the result is empty when loading fails.
                retOtwartyDruk = OpenedForms.Where(x => x.Druk != null && x.Druk.Id == formId).Select(y => y).ToList();
            }

            return retOtwartyDruk;
        }
        
        public IEnumerable<ICalculationOpenedForm> GetBaseForms(Druk form, Guid formId, out StatusOperacji.Status status)
        {
            return GetBaseForms(form, formId, null, out status);
        }
        
        /// <summary>
        /// Same search as the GetBaseForm overload with a version, but it returns all matching
        /// children. The result is null, not empty, when loading fails, the base form or its
        /// element is missing, or it has no children.
        /// </summary>
        public IEnumerable<ICalculationOpenedForm> GetBaseForms(Druk form, Guid formId, int? formVersion, out StatusOperacji.Status status)
        {
            List<OtwartyDruk> retOtwartyDruk = null;
            
            status = LoadAllPackageForms();
            if (status.Success == true)
            {
                OtwartyDruk baseForm = GetBaseForm(form, out status);
                if (baseForm != null)
                {
                    IGeneralFormsContainerElement baseFormContainerElement = GeneralFormsContainer.GetPackageForm(baseForm.IdentyfikatorDruku);

                    if (baseFormContainerElement != null)
                    {
                        IEnumerable<IGeneralFormsContainerElement> baseFormContainerChildren = GeneralFormsContainer.GetPackageChildren(baseFormContainerElement.Id);
                        if (baseFormContainerChildren != null && baseFormContainerChildren.Any())
                        {
                            retOtwartyDruk = new List<OtwartyDruk>();
                            foreach (var childContainerElement in baseFormContainerChildren)
                            {
                                retOtwartyDruk.Add(OpenedForms.FirstOrDefault(x => x.IdentyfikatorDruku == childContainerElement.Id));
                            }

                            if (status.Success == true && retOtwartyDruk.Any())
                            {
                                if (formVersion != null)
                                    retOtwartyDruk = retOtwartyDruk.Where(x => x.Druk != null && x.Druk.Id == formId && x.Druk.Wersja == formVersion.Value).ToList();
                                else
                                    retOtwartyDruk = retOtwartyDruk.Where(x => x.Druk != null && x.Druk.Id == formId).ToList();
                            }
                        }
                    }
                }
            }

            return retOtwartyDruk;
        }

        public IEnumerable<ICalculationOpenedForm> GetBaseForms(Guid formId, int formVersion, out StatusOperacji.Status status)
        {
            List<OtwartyDruk> retOtwartyDruk = new List<OtwartyDruk>();
            
            status = LoadAllPackageForms();
            if (status.Success == true && OpenedForms != null && OpenedForms.Any())
            {
                // Like the overload without a version, but both Druk id and Wersja must match.
                retOtwartyDruk = OpenedForms.Where(x => x.Druk != null && x.Druk.Id == formId && x.Druk.Wersja == formVersion).Select(y => y).ToList();
            }

            return retOtwartyDruk;
        }

        public IEnumerable<ICalculationOpenedForm> GetFormsWithAdditionalInformation(out StatusOperacji.Status status)
        {
            List<OtwartyDruk> retOtwartyDruk = new List<OtwartyDruk>();
            
            status = LoadAllPackageForms();
            if (status.Success == true && OpenedForms != null && OpenedForms.Any())
            {
                // Forms with no entries, or whose entries are null, are left out.
                foreach (OtwartyDruk tempOtwartyDruk in OpenedForms)
                {
                    var formFinancialStatementAdditionalInfoEntries = tempOtwartyDruk.GetFinancialStatementAdditionalInfoEntries();
                    if(formFinancialStatementAdditionalInfoEntries != null && formFinancialStatementAdditionalInfoEntries.Any())
                        retOtwartyDruk.Add(tempOtwartyDruk);
                }
            }

            return retOtwartyDruk;
        }

        /// <summary>
        /// Requires GeneralFormsContainer to be set; most public callers check it first. A null or
        /// empty package gives success with nothing opened.
        /// </summary>
        private StatusOperacji.Status LoadAllPackageForms()
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            var packageForms = this.GeneralFormsContainer.GetPackageForms();
            if (packageForms != null && packageForms.Any())
            {
                // Opening continues after a failure; each failure appends its message and details,
                // so one result describes all forms that could not be opened.
                foreach (IGeneralFormsContainerElement packageForm in packageForms)
                {
                    //Dla pakietu przyjmujemym, ze kazdy element kolekcji ma byc rozpakowany
                    if (Equals(this.JestDruk(packageForm.Id), false))
                    {
                        StatusOperacji.Status tempStatus = this.DodajDrukDoZbioru(packageForm.Id);
                        if (tempStatus.Success == false)
                        {
                            status.Success = false;
                            status.Message = Texts.Errors.Error_InitializingOpenedForms;
                            status.Details = string.Join(Environment.NewLine, status.Details, tempStatus.Message, tempStatus.Details);
                        }
                    }
                }
            }

            return status;
        }
        
        #endregion
        
        #region IFormsDependencyRegistry

        public StatusOperacji.Status RegisterGetValueFormsDependency(Guid sourceFormId, Guid destinationFormId) =>
            this.FormsDependencies.RegisterGetValueDependency(sourceFormId, destinationFormId);

        public StatusOperacji.Status RegisterSetValueFormsDependency(Guid sourceFormId, Guid destinationFormId) =>
            this.FormsDependencies.RegisterSetValueDependency(sourceFormId, destinationFormId);

        public StatusOperacji.Status UnregisterGetValueFormsDependency(Guid sourceFormId, Guid destinationFormId) =>
            this.FormsDependencies.UnregisterGetValueDependency(sourceFormId, destinationFormId);

        public StatusOperacji.Status UnregisterSetValueFormsDependency(Guid sourceFormId, Guid destinationFormId) =>
            this.FormsDependencies.UnregisterSetValueDependency(sourceFormId, destinationFormId);

        public IEnumerable<IFormsDependencyRegistryEntry> GetFormsDependencyBySource(Guid sourceFormId, DependencyKind dependencyKind) =>
            this.FormsDependencies.GetBySource(sourceFormId, dependencyKind);

        public IEnumerable<IFormsDependencyRegistryEntry> GetFormsDependencyByDestination(Guid destinationFormId, DependencyKind dependencyKind) =>
            this.FormsDependencies.GetByDestination(destinationFormId, dependencyKind);

        #endregion
        
        #region ICalculationsFormsProvider
        
        /// <summary>
        /// Nesting depth of SuspendCalculations calls; the calculator resumes only when it returns
        /// to zero.
        /// </summary>
        private int _suspendCalculationsCounter;
        private readonly FormsCalculator FormsCalculator;

        public void SuspendCalculations()
        {
            // Each suspend must be matched by one ResumeCalculations; e.g. two suspends give 2,
            // and the first resume leaves the calculator suspended at 1.
            this._suspendCalculationsCounter++;
            this.FormsCalculator.SuspendCalculations = true;
        }

        public void ResumeCalculations()
        {
            this._suspendCalculationsCounter--;

            // Resuming below zero is clamped to 0, so an unmatched resume still clears the flag
            // and runs Calculate.
            if (this._suspendCalculationsCounter <= 0)
            {
                this._suspendCalculationsCounter = 0;
                this.FormsCalculator.SuspendCalculations = false;
                // One Calculate runs when the outermost suspension ends, covering every change
                // made while suspended.
                this.FormsCalculator.Calculate();
            }
        }

        public void ResumeCalculationsWithForce()
        {
            // Drops all nesting at once; ResumeCalculations then decrements to -1, clamps back to
            // 0 and runs Calculate.
            this._suspendCalculationsCounter = 0;
            
            this.ResumeCalculations();
        }
        
        #endregion

        #region HelpMethods



        public bool CanRunSubjectDataImport()
        {
            if (GeneralFormsContainer == null)
                return false;

            StatusOperacji.Status status = LoadAllPackageForms();
            if (!status.Success)
                return false;

            // Where never returns null, so the check below reduces to whether any opened form
            // accepts contractor data.
            IEnumerable<OtwartyDruk> formsWithContractorData = OpenedForms.Where(CanImportSubjectDataToForm);
            return formsWithContractorData != null ? formsWithContractorData.Any() : false;
        }

        /// <summary>
        /// The open forms into which contractor data can be imported, all the package's forms opened first; none
        /// when there is no container or a form fails to open.
        /// </summary>
        public List<OtwartyDruk> GetFormsForSubjectDataImport()
        {
            if (GeneralFormsContainer == null || !LoadAllPackageForms().Success)
                return new List<OtwartyDruk>();

            return OpenedForms.Where(CanImportSubjectDataToForm).ToList();
        }

        /// <summary>
        /// A form qualifies only when it has contractor groups. For a main form, any group not
        /// marked DontRunForMainForm is enough; for an attachment, any group not marked
        /// DontRunForAttachment. A main form whose groups are all marked DontRunForMainForm gives
        /// false.
        /// </summary>
        private static bool CanImportSubjectDataToForm(OtwartyDruk openedForm)
        {
            if (openedForm.Druk == null || openedForm.Druk.GrupyDaneKontrahenta == null || !openedForm.Druk.GrupyDaneKontrahenta.Any())
                return false;

            if (openedForm.DeclarationKind == DrukProject.Enums.RodzajDeklaracji.GLOWNY
                && openedForm.Druk.GrupyDaneKontrahenta.Any(x => !x.DontRunForMainForm))
                return true;

            // A main form that failed the check above gets false here, without the attachment
            // test.
            if (openedForm.DeclarationKind != DrukProject.Enums.RodzajDeklaracji.ZALACZNIK)
                return false;

            return openedForm.Druk.GrupyDaneKontrahenta.Any(x => !x.DontRunForAttachment);
        }
        
        /// <summary>
        /// Ids of open forms that cannot be sent through CanSendToEDeclarations; an empty list
        /// comes back when there is no container or a package form fails to open.
        /// </summary>
        public List<Guid> GetListFormsWithoutEDeclarations()
        {
            List<Guid> openedFormIds = new List<Guid>();
                    
            if (GeneralFormsContainer != null && LoadAllPackageForms().Success)
                openedFormIds = OpenedForms.Where(x => x.CanSendToEDeclarations() == false).Select(y => y.IdentyfikatorDruku).ToList();
            
            return openedFormIds;
        }
    
    #endregion
    }
}
