/*
 * Attaches a form beneath a parent form inside a package and reports the outcome as an
 * AttachPackageFormStatus. Both public entry points look up the parent by Guid in the held
 * package. One takes the element to attach directly. The other first asks the web service client
 * for related-form information by the parent's IdDrukSerwis, form id and version id, then converts
 * the reply with ToRelatedForm. Both end in the private overload, which calls the forms manager's
 * AttachForm with a fresh status logger and turns logged errors or a null result into a failure
 * status. The only state is readonly fields set once in the constructor.
 */
using System;
using System.Linq;
using System.CodeDom.Compiler;
using DrukProject.Entities.Package;
using WzoryDrukowWebService;

#region
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject.Interfejsy;
using WzoryDrukowMechanizmy;
using DostawcaDrukowProject.FormsManager;
using System.Threading.Tasks;
using DostawcaDrukowProject.FormsManager.Texts;
using WzoryDrukowWebService.DrukiWebService;
using DostawcaDrukowProject.FormsManager.Extensions;
using DostawcaDrukowProject.FormsManager.Loggers;
using BazaKontrahentowProject;
using FileSystemTools;

#endregion

namespace DostawcaDrukowProject.Calculations.ManagingPackageForms
{
    public class XmlIntoNordazoFormsManager : IPackageFormsManipulator
    {
        #region FIELDS
        /// <summary>
        /// The package that parent forms are looked up in by Guid and that AttachForm is given as
        /// its target.
        /// </summary>
        readonly DrukProject.Entities.Package.Package _package;
        readonly FormsManager.FormsManager _formsManager;
        readonly ICalculationsFormsProvider _formsProvider;
        /// <summary>
        /// Supplies the web service client; the form-id overload takes a client from it on each
        /// call and disposes that client when done.
        /// </summary>
        readonly WzoryDrukowWebService.DrukiWebServiceConnectionProxy _drukiWebServiceConnectionProxy;
       

        /// <summary>
        /// Passed unchanged to every AttachForm call and not read anywhere else in this class.
        /// </summary>
        readonly bool _licenceIsCommercial;
        #endregion

        #region CONSTRUCTOR

        public XmlIntoNordazoFormsManager(
            DrukProject.Entities.Package.Package package,
            FormsManager.FormsManager formsManager,
            ICalculationsFormsProvider formsProvider, 
            DrukiWebServiceConnectionProxy drukiWebServiceConnectionProxy,  bool licenceIsCommercial)
        {
            this._package = package;
            _formsManager = formsManager;
            this._formsProvider = formsProvider;
            this._drukiWebServiceConnectionProxy = drukiWebServiceConnectionProxy;

            this._licenceIsCommercial = licenceIsCommercial;

            
        }
        #endregion

        /// <summary>
        /// An unknown parent Guid produces a failure status with a generic message rather than an
        /// exception; otherwise the private overload does the work.
        /// </summary>
        public async Task<AttachPackageFormStatus> AttachPackageFormAsync(Guid guidOfParentPackageForm, IGeneralFormsContainerRelatedElement formToAttach)
        {

            AttachPackageFormStatus attachFormToPackageStatus;

            PackageForm parentPackageForm = _package.GetPackageForm(guidOfParentPackageForm);

            if (parentPackageForm == null)
            {
                attachFormToPackageStatus = new AttachPackageFormStatus { Success = false, Message = FormsManagerTexts.ThereWasAProblemWhileAttachingSelectedPackageForm };
            }
            else
            {
                attachFormToPackageStatus = await AttachPackageFormAsync(parentPackageForm, formToAttach);
            }

            return attachFormToPackageStatus;
        }

        /// <summary>
        /// When the parent Guid is not found, no client is created, so the null-conditional Dispose
        /// in finally does nothing. Exceptions from the service call are not caught here; they
        /// propagate after the client has been disposed.
        /// </summary>
        public async Task<AttachPackageFormStatus> AttachPackageFormAsync(Guid guidOfParentPackageForm, int formId, int versionId)
        {
            NordazoDrukiPortTypeClient client = null;
            AttachPackageFormStatus attachFormToPackageStatus;
            try
            {
                PackageForm parentPackageForm = _package.GetPackageForm(guidOfParentPackageForm);


                if (parentPackageForm == null)
                {

                    attachFormToPackageStatus = new AttachPackageFormStatus()
                    {
                        Success = false,
                        Message = FormsManagerTexts.ThereWasAProblemWhileAttachingSelectedPackageForm
                    };
                }
                else
                {
                    // The client is disposed in the finally block even if the service call throws.
                    client = _drukiWebServiceConnectionProxy.GetClient();
                    GetRelatedFormInformationOutParams outParams = client.GetRelatedFormInformation(parentPackageForm.IdDrukSerwis, formId, versionId);


                    // A null reply and a reply with Success false are handled separately: the
                    // first gets a fixed message, while the second passes on the service's own
                    // Message.
                    if (outParams == null)
                    {
                        attachFormToPackageStatus = new AttachPackageFormStatus()
                        {
                            Success = false,
                            Message = FormsManagerTexts.RelatedFormInformationWasNotReceived
                        };
                    }
                    else if (!outParams.Success)
                    {
                        attachFormToPackageStatus = new AttachPackageFormStatus()
                        {
                            Success = false,
                            Message = outParams.Message
                        };
                    }
                    else
                    {
                        // The private overload is awaited inside the try, so the client stays
                        // undisposed until attaching has finished.
                        attachFormToPackageStatus = await AttachPackageFormAsync(parentPackageForm, outParams.RelatedForm.ToRelatedForm());
                    }
                }
            }
            finally
            {
                ((IDisposable)client)?.Dispose();
            }

            return attachFormToPackageStatus;
        }

        /// <summary>
        /// Repeats the null check on the parent, so a null parent returns the generic failure
        /// without reaching the forms manager.
        /// </summary>
        async Task<AttachPackageFormStatus> AttachPackageFormAsync(PackageForm parentPackageForm, IGeneralFormsContainerRelatedElement formToAttach)
        {
            StatusLoggerWithCollectionOfEntries statusLoggerWithCollectionOfEntries = null;

            AttachPackageFormStatus attachFormToPackageStatus;


            PackageForm attachedFormLocal;

            if (parentPackageForm == null)
            {
                attachFormToPackageStatus = new AttachPackageFormStatus
                {
                    Success = false,
                    Message = FormsManagerTexts.ThereWasAProblemWhileAttachingSelectedPackageForm
                };

                return attachFormToPackageStatus;
            }

            // A new logger for each call keeps errors from earlier attachments out of this status.
            statusLoggerWithCollectionOfEntries = new StatusLoggerWithCollectionOfEntries();

            attachedFormLocal = await _formsManager.AttachForm(_package, parentPackageForm, formToAttach, _formsProvider, statusLoggerWithCollectionOfEntries, _licenceIsCommercial);

            // Logged errors take priority: even if AttachForm returned a form, any logged error
            // makes the status a failure, with each error on its own line in Details.
            if (statusLoggerWithCollectionOfEntries.ThereWasError)
            {
                attachFormToPackageStatus = new AttachPackageFormStatus
                {
                    Success = false,
                    Message = FormsManagerTexts.ErrorAddingPackageForm,
                    Details = string.Join(Environment.NewLine, statusLoggerWithCollectionOfEntries.GetErrors())
                };
            }
            else
            {

                // With no logged error, a null result still counts as failure; only a non-null
                // form gives Success true and sets its Id as AttachedPackageFormGuid.
                if (attachedFormLocal != null)
                {
                    attachFormToPackageStatus = new AttachPackageFormStatus
                    {
                        Success = true,
                        Message = FormsManagerTexts.FormHasBeenAttached,
                        AttachedPackageFormGuid = attachedFormLocal.Id
                    };

                }
                else
                {
                    attachFormToPackageStatus = new AttachPackageFormStatus
                    {
                        Success = false,
                        Message = FormsManagerTexts.FormHasNotBeenAttached
                    };
                }
            }



            return attachFormToPackageStatus;
        }
    }
}
