/*
 * Builds the view model for a validation window over a package's forms. The constructor opens each
 * form, runs either VAT-status validation or rule validation as the configuration chooses, and
 * keeps only the forms whose validation data allows that kind. It subscribes to each entity's
 * property changes and to its error and ignored-field collections, so the counts and flags are
 * raised again whenever those change. IgnoreControl moves a control from the errors into the
 * ignored fields, and RestoreControl takes it back out and validates the form again. Handlers are
 * added and removed with lock-free compare-exchange loops.
 */
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Entities;
using BraneTor.ContextValidation.Config;
using DrukProject;
using DrukProject.Entities;
using DrukProject.Entities.Package;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using ClassExtensionProject;
using System.Collections.Concurrent;
using System.Windows;

namespace BraneTor.ContextValidation.Controls
{
    public partial class ValidationViewModel : INotifyPropertyChanged
    {
        #region Public_events
        /// <summary>
        /// Backing delegate for PropertyChanged. The accessors below replace it atomically, and
        /// OnPropertyChanged reads it once into a local.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Delegates are immutable, so Combine builds a new one. CompareExchange installs it
            // only if the field still holds the value that was read. If another thread changed the
            // field in between, the loop reads it again and retries, so no handler is lost.
            add
            {
                PropertyChangedEventHandler initialHandler;
                PropertyChangedEventHandler newHandler;
                do
                {
                    initialHandler = propertyChanged;
                    newHandler = (PropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
                } while (initialHandler != System.Threading.Interlocked.CompareExchange(ref propertyChanged, newHandler, initialHandler));
            }
            // Works the same way as add. When the last handler is removed, Delegate.Remove yields
            // null, which sets the field back to null.
            remove
            {
                PropertyChangedEventHandler initialHandler;
                PropertyChangedEventHandler newHandler;
                do
                {
                    initialHandler = propertyChanged;
                    newHandler = (PropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
                } while (initialHandler != System.Threading.Interlocked.CompareExchange(ref propertyChanged, newHandler, initialHandler));
            }
        }
        #endregion Public_events

        #region Private_fields
        /// <summary>
        /// Replaced only through the ValidationViewModelEntities setter, which moves the
        /// collection-changed subscription to the new collection.
        /// </summary>
        private ObservableCollection<ValidationViewModelEntity> validationViewModelEntities;
        /// <summary>
        /// Shared with the caller. IncludeIgnored writes straight into this object.
        /// </summary>
        private readonly ValidationConfig validationConfig;
        #endregion Private_fields

        #region Constructor
        /// <summary>
        /// Validates every form of the package that the chosen validation applies to (its rules, or the VAT status of its
        /// contractors), as the configuration says, and lists the findings form by form.
        /// </summary>
        public ValidationViewModel(Package package, DostawcaDrukow dostawcaDrukow, ValidationConfig validationConfig)
        {
            this.validationConfig = validationConfig;
            // Chooses the branch for both the skip test and the validation call. Every other
            // validation type takes the rule-validation path.
            bool statusVat = validationConfig.ValidationType == Enums.ValidationTypes.VAT_STATUS_VALIDATION;
            var entities = new ObservableCollection<ValidationViewModelEntity>();

            foreach (PackageForm packageForm in package.GetPackageForms())
            {
                OtwartyDruk openedForm = dostawcaDrukow.DrukPobierz(packageForm.Id);
                // The null-conditional chain yields null when the form could not be opened, and
                // that form is then skipped at the next step.
                DrukWalidacja drukWalidacja = openedForm?.Druk?.DrukWalidacja;

                // A form is skipped when it has no validation data or when its flag for the chosen
                // kind is false. For example, with VAT_STATUS_VALIDATION and
                // DruMozeBycSprawdzonyStatusVat false, the form is left out even if
                // DrukWalidowalny is true.
                if (drukWalidacja == null || !(statusVat ? drukWalidacja.DruMozeBycSprawdzonyStatusVat : drukWalidacja.DrukWalidowalny))
                    continue;

                // Validation runs before the entity is added, so its errors already exist when the
                // counts are first read.
                if (statusVat)
                    openedForm.RunValidationStatusVat();
                else
                    openedForm.RunValidation(validationConfig.IncludeIgnoredControls, validationConfig.DeclarationType, validationConfig.CheckVatStatusBeforeSendingDocument);

                entities.Add(new ValidationViewModelEntity { OpenedForm = openedForm, PackageForm = packageForm, DrukWalidacja = drukWalidacja });
            }

            // The entities were added before the collection was hooked, so no CollectionChanged
            // fired for them. That is why each one is attached explicitly below.
            ValidationViewModelEntities = entities;

            foreach (var entity in entities)
                Attach(entity);
        }

        /// <summary>
        /// Entities added or removed are attached or detached, and the counts are raised again.
        /// </summary>
        private void ValidationViewModelEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On a Reset, such as one from Clear, ObservableCollection passes no OldItems, so no
            // entity is detached here in that case.
            if (e.OldItems != null)
            {
                foreach (ValidationViewModelEntity entity in e.OldItems)
                {
                    entity.PropertyChanged -= ValidationViewModelEntity_PropertyChanged;
                    entity.DrukWalidacja.ValidationErrors.CollectionChanged -= ValidationErrors_CollectionChanged;
                    entity.DrukWalidacja.IgnorowanePola.CollectionChanged -= IgnoredFields_CollectionChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (ValidationViewModelEntity entity in e.NewItems)
                    Attach(entity);
            }

            // Both handlers ignore their arguments and only raise the count and flag properties,
            // so the membership change can be forwarded as is.
            ValidationErrors_CollectionChanged(sender, e);
            IgnoredFields_CollectionChanged(sender, e);
        }

        /// <summary>
        /// Requires DrukWalidacja to be non-null. The constructor guarantees this for its own
        /// entities, and any entity added later must meet it too. The three subscriptions mirror
        /// the three removals in the collection-changed handler.
        /// </summary>
        private void Attach(ValidationViewModelEntity entity)
        {
            entity.PropertyChanged += ValidationViewModelEntity_PropertyChanged;
            entity.DrukWalidacja.ValidationErrors.CollectionChanged += ValidationErrors_CollectionChanged;
            entity.DrukWalidacja.IgnorowanePola.CollectionChanged += IgnoredFields_CollectionChanged;
        }
        #endregion Constructor

        #region Public_methods
        public ObservableCollection<ValidationViewModelEntity> ValidationViewModelEntities
        {
            get { return validationViewModelEntities; }
            set
            {
                // Unhooks the old collection so its later changes no longer reach this view model.
                if (validationViewModelEntities != null) validationViewModelEntities.CollectionChanged -= ValidationViewModelEntities_CollectionChanged;
                validationViewModelEntities = value;
                OnPropertyChanged(this, nameof(ValidationViewModelEntities));
                if (validationViewModelEntities != null)
                {
                    // Removing before adding keeps at most one subscription even if the handler is
                    // already attached.
                    validationViewModelEntities.CollectionChanged -= ValidationViewModelEntities_CollectionChanged; //na wszelki wypadek
                    validationViewModelEntities.CollectionChanged += ValidationViewModelEntities_CollectionChanged;
                }
            }
        }
        /// <summary>
        /// Raises the collection property for bindings on the list. It then forwards the entity's
        /// own property name with the entity as the sender.
        /// </summary>
        private void ValidationViewModelEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, nameof(ValidationViewModelEntities));
            OnPropertyChanged(sender, e.PropertyName);
        }
        /// <summary>
        /// Writes into the shared configuration and raises only on an actual change. It does not
        /// run validation again.
        /// </summary>
        public bool IncludeIgnored
        {
            get { return validationConfig.IncludeIgnoredControls; }
            set
            {
                if (validationConfig.IncludeIgnoredControls != value)
                {
                    validationConfig.IncludeIgnoredControls = value;
                    OnPropertyChanged(this, nameof(IncludeIgnored));
                }
            }
        }
        public bool IgnoredControlsShow { get { return validationConfig.ValidateWindowParams.IgnoredControlsVisibility; } }
        /// <summary>
        /// The "== true" comparisons turn a null at any step into false.
        /// ThereAreSomeErrorsWithoutWarnings counts only errors whose IsWarning is false.
        /// </summary>
        public bool ThereAreSomeErrors { get { return ValidationViewModelEntities?.Any(x => x.DrukWalidacja?.ValidationErrors?.Any() == true) == true; } }
        public bool ThereAreSomeErrorsWithoutWarnings { get { return ValidationViewModelEntities?.Any(x => x.DrukWalidacja?.ValidationErrors?.Any(y => !y.IsWarning) == true) == true; } }
        public bool ThereAreIgnoredFields { get { return ValidationViewModelEntities?.Any(x => x.DrukWalidacja?.IgnorowanePola?.Any() == true) == true; } }
        /// <summary>
        /// Counts every error across all entities, warnings included. For example, form A with 2
        /// errors, one of them a warning, and form B with none give 2. The guard skips SelectMany
        /// when no entity has errors, and otherwise SelectMany reads DrukWalidacja on every entity.
        /// </summary>
        public int HowManyErrors
        {
            get
            {
                int result = 0;
                if (ValidationViewModelEntities != null && ValidationViewModelEntities.Any() && ValidationViewModelEntities.Any(x => x.DrukWalidacja?.ValidationErrors?.Any() == true))
                {
                    var allErrors = ValidationViewModelEntities.SelectMany(validationEntity => validationEntity.DrukWalidacja.ValidationErrors, (validationEntity, validationError) => validationError);
                    if (allErrors != null && allErrors.Any()) result = allErrors.Count();
                }
                return result;
            }
        }
        /// <summary>
        /// Sums the ignored fields of all entities the same way HowManyErrors sums the errors.
        /// </summary>
        public int HowManyIgnoredFields
        {
            get
            {
                int result = 0;
                if (ValidationViewModelEntities != null && ValidationViewModelEntities.Any() && ValidationViewModelEntities.Any(x => x.DrukWalidacja?.IgnorowanePola?.Any() == true))
                {
                    var allErrors = ValidationViewModelEntities.SelectMany(validationEntity => validationEntity.DrukWalidacja.IgnorowanePola, (validationEntity, ignoredControl) => ignoredControl);
                    if (allErrors != null) result = allErrors.Count();
                }
                return result;
            }
        }
        public string CantIgnoreMessage { get { return validationConfig.CantIgnoreMessage; } }
        #endregion Public_methods


        /// <summary>
        /// Called for changes to any entity's error collection and after membership changes.
        /// </summary>
        private void ValidationErrors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(this, ClassExtensionProject.MembersOf<ValidationViewModel>.GetName(x => x.HowManyErrors));
            OnPropertyChanged(this, ClassExtensionProject.MembersOf<ValidationViewModel>.GetName(x => x.ThereAreSomeErrors));
        }
        private void IgnoredFields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(this, ClassExtensionProject.MembersOf<ValidationViewModel>.GetName(x => x.HowManyIgnoredFields));
            OnPropertyChanged(this, ClassExtensionProject.MembersOf<ValidationViewModel>.GetName(x => x.ThereAreIgnoredFields));
        }

        /// <summary>
        /// Matches the control's IdDrukOtwarty against each entity's PackageForm.Id and returns the
        /// first match. It returns null when the control is null or when no form matches.
        /// </summary>
        private ValidationViewModelEntity GetEntityConnectedToPackageFormOfControl(KontrolkaWalidacja control)
        {
            if (control == null) return null;
            return ValidationViewModelEntities.Where(validationEntity => validationEntity.PackageForm != null && validationEntity.PackageForm.Id == control.IdDrukOtwarty).FirstOrDefault();
        }
        
        /// <summary>
        /// The control is removed from the errors, which does nothing if it is absent. It is then
        /// added to the ignored fields unless it is already there, which prevents duplicates. Each
        /// change fires the collection events that update the counts. A control whose form is not
        /// in the list is passed over without effect.
        /// </summary>
        public void IgnoreControl(KontrolkaWalidacja control)
        {
            if(control != null)
            {
                ValidationViewModelEntity validationEntity = GetEntityConnectedToPackageFormOfControl(control);
                if (validationEntity != null && validationEntity.DrukWalidacja != null)
                {
                    validationEntity.DrukWalidacja.ValidationErrors.Remove(control);
                    if (!validationEntity.DrukWalidacja.IgnorowanePola.Contains(control))
                    {
                        validationEntity.DrukWalidacja.IgnorowanePola.Add(control);
                    }
                    if (validationEntity.OpenedForm != null) validationEntity.OpenedForm.InformAboutChangesToSave();
                }
            }
        }

        /// <summary>
        /// Removes the control from the ignored fields and validates the form again. The arguments
        /// are fixed (true, the default DeclarationType and false) rather than taken from the
        /// configuration as in the constructor.
        /// </summary>
        public void RestoreControl(KontrolkaWalidacja control)
        {
            if(control != null)
            {
                ValidationViewModelEntity validationEntity = GetEntityConnectedToPackageFormOfControl(control);
                if(validationEntity != null && validationEntity.DrukWalidacja != null)
                {
                    validationEntity.DrukWalidacja.IgnorowanePola.Remove(control);
                    if(validationEntity.OpenedForm != null)
                    {
                        validationEntity.OpenedForm.RunValidation(true, default(DeclarationType), false);
                        validationEntity.OpenedForm.InformAboutChangesToSave();
                    }
                }
            }
        }

        #region OnPropertyChanged
        /// <summary>
        /// Copying the delegate into a local means a removal on another thread between the null
        /// check and the call cannot leave a null to invoke. The sender is not always this, because
        /// entity changes are forwarded with the entity as the sender.
        /// </summary>
        private void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChangedEventHandler propertyChangedHandlerCopy = propertyChanged;
            if (propertyChangedHandlerCopy != null)
            {
                propertyChangedHandlerCopy(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion OnPropertyChanged
    }
}
