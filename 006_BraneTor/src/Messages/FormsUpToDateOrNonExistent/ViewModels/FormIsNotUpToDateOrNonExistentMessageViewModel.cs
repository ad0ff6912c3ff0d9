/*
 * Asks a web service whether a package's form is still current or no longer exists, and exposes a
 * localized message and its visibility for WPF binding. RefreshInformation clears both flags,
 * checks the package, form guid and proxy, then fetches the form's data through a new client. The
 * reply sets FormIsOutOfDate and FormDoesntExist, whose setters also announce the derived
 * MessageText and MessageVisibility. If the form is out of date, still exists and has no local
 * information, a second call decides whether to offer the information button. The form's
 * PropertyChanged is watched so changes to two named properties start a new refresh.
 */
using DrukProject.Entities.Package;
using System;
using System.Linq;
using System.Text;
using System.Timers;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using BraneTorSharedResources;

namespace BraneTor.Messages.FormsUpToDateOrNonExistent.ViewModels
{
    public class FormIsNotUpToDateOrNonExistentMessageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Names of the package form's properties whose change makes PackageFormOnPropertyChanged
        /// call RefreshInformation again.
        /// </summary>
        private const string FirstRefreshingPropertyName = "RefreshingProperty1";
        private const string SecondRefreshingPropertyName = "RefreshingProperty2";

        private readonly Package package;
        private readonly Guid? packageFormGuid;
        private readonly DrukiWebServiceConnectionProxy drukiWebServiceConnectionProxy;
        private bool formDoesntExist;
        private bool formIsOutOfDate;
        private bool showButtonToOpenInformationWindow;

        #region Public properties

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Visible only when a flag is set and MessageText is not blank, so a resource lookup that
        /// returns empty text keeps the message collapsed.
        /// </summary>
        public Visibility MessageVisibility
        {
            get
            {
                if (this.FormIsOutOfDate || this.FormDoesntExist)
                {
                    if (string.IsNullOrWhiteSpace(this.MessageText))
                        return Visibility.Collapsed;
                    
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// FormDoesntExist is checked first, so when both flags are true the does-not-exist text
        /// wins.
        /// </summary>
        public string MessageText
        {
            get
            {
                if (this.FormDoesntExist)
                {
                    return ResourcesManager.GetString("FormIsNotUpToDateOrNonExistentViewModel.MessageFormDoesntExist");
                }
                else if (this.FormIsOutOfDate)
                {
                    return ResourcesManager.GetString("FormIsNotUpToDateOrNonExistentViewModel.MessageFormIsOutOfDate");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool FormDoesntExist
        {
            get => this.formDoesntExist;

            // The derived properties are announced too because their getters read this flag;
            // without that, a bound message would not update.
            private set
            {
                if (this.formDoesntExist == value) 
                    return;

                this.formDoesntExist = value;
                this.OnPropertyChanged();
                this.OnPropertyChanged(nameof(this.MessageVisibility));
                this.OnPropertyChanged(nameof(this.MessageText));
            }
        }

        public bool FormIsOutOfDate
        {
            get => this.formIsOutOfDate;

            // Same pattern as FormDoesntExist: both derived properties depend on this flag.
            private set
            {
                if (this.formIsOutOfDate == value) 
                    return;

                this.formIsOutOfDate = value;
                this.OnPropertyChanged();
                this.OnPropertyChanged(nameof(this.MessageVisibility));
                this.OnPropertyChanged(nameof(this.MessageText));
            }
        }

        public bool ShowButtonToOpenInformationWindow
        {
            get => this.showButtonToOpenInformationWindow;

            private set
            {
                if (this.showButtonToOpenInformationWindow == value) 
                    return;

                this.showButtonToOpenInformationWindow = value;
                this.OnPropertyChanged();
            }
        }

        #endregion

        public FormIsNotUpToDateOrNonExistentMessageViewModel(Package package, Guid? packageFormGuid, DrukiWebServiceConnectionProxy drukiWebServiceConnectionProxy)
        {
            this.package = package;
            this.packageFormGuid = packageFormGuid;
            this.drukiWebServiceConnectionProxy = drukiWebServiceConnectionProxy;
        }

        public void RefreshInformation()
        {
            // Resetting first means any early return or swallowed exception below leaves the
            // message hidden.
            this.FormIsOutOfDate = false;
            this.FormDoesntExist = false;

            try
            {
                if (package == null)
                    return;

                if (!this.packageFormGuid.HasValue)
                    return;

                if (this.packageFormGuid == Guid.Empty)
                    return;

                if (drukiWebServiceConnectionProxy == null)
                    return;

                // A package with no forms is skipped before the lookup by guid.
                if (!this.package.GetPackageForms().Any())
                    return;

                var packageForm1 = this.package.GetPackageForm(packageFormGuid.Value);
                if (packageForm1 == null)
                    return;

                // Removing the handler first stops repeated refreshes from attaching it more than
                // once; it is attached again only after a usable service reply.
                packageForm1.PropertyChanged -= PackageFormOnPropertyChanged;
                // Local information about the form enables the button before the service is asked.
                this.ShowButtonToOpenInformationWindow = packageForm1.HasInformationsAboutForm;

                using (var client = this.drukiWebServiceConnectionProxy.GetClient())
                {
                    if (client == null)
                        return;

                    // The service identifies the form by its service-side form and version ids,
                    // not by the package guid.
                    var daneDruku = client.PobierzDaneDruku(new IdDrukIdWersja() { IdDruk = packageForm1.IdDrukSerwis, IdWersja = packageForm1.IdWersjaSerwis});
                    if (daneDruku == null)
                        return;

                    // A reply with Status false is ignored, so both flags stay false.
                    if (!daneDruku.Status)
                        return;

                    this.FormIsOutOfDate = !daneDruku.Aktualny;
                    this.FormDoesntExist = daneDruku.NieIstnieje;

                    // A form that no longer exists never offers the information button, even if
                    // local information was found.
                    if (this.FormDoesntExist)
                    {
                        this.ShowButtonToOpenInformationWindow = false;
                    }
                }

                packageForm1.PropertyChanged += PackageFormOnPropertyChanged;

                // The second query runs only for an existing but out-of-date form whose button is
                // not already shown.
                if (!this.FormIsOutOfDate || this.FormDoesntExist || this.ShowButtonToOpenInformationWindow)
                    return;

                using (var client = this.drukiWebServiceConnectionProxy.GetClient())
                {
                    if (client == null)
                        return;

                    var informacjeODruku = client.PobierzInformacjeODruku(new IdDrukIdWersja() { IdDruk = packageForm1.IdDrukSerwis, IdWersja = packageForm1.IdWersjaSerwis });
                    if (informacjeODruku == null)
                        return;

                    if (!informacjeODruku.Status)
                        return;

                    // The button appears only when the service returns non-blank HTML for the
                    // form.
                    ShowButtonToOpenInformationWindow = !string.IsNullOrWhiteSpace(informacjeODruku.InformacjeODrukuHTML); 
                }
            }
            catch
            {
            }
        }

        private void PackageFormOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to either named property re-runs the whole refresh on the thread that
            // raised the event.
            if (String.Compare(e.PropertyName, FirstRefreshingPropertyName) == 0
                || String.Compare(e.PropertyName, SecondRefreshingPropertyName) == 0)
            {
                this.RefreshInformation();
            }
        }
        
        #region Methods

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null reference.
            var handler = PropertyChanged;
            if (handler == null) 
                return;
            
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
