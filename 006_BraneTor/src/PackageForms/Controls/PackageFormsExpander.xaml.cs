/*
 * A WPF user control that shows a package's attached forms inside an expander and decides whether
 * that expander is open. FillForms reads the package's first main form: with none, the control
 * collapses; otherwise the open state comes from the user configuration or, by default, from
 * whether any address is currently failing. At construction the control subscribes itself to the
 * shared connection checker and keeps a list of failing addresses. When a new failure arrives
 * while a main form is shown, it opens the expander. ClearForms may save the current open state,
 * then empties the control. Events from the inner attached-forms control are re-raised to this
 * control's own subscribers with the original sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DrukProject.Entities.Package;
using BraneTor.PackageForms.Events;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Interfaces;
using BraneTor.PackageForms.Interfaces;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTor.PackageForms.Controls
{
    /// <summary>
    /// Interaction logic for PackageFormsExpander.xaml
    /// </summary>
    public partial class PackageFormsExpander : UserControl, IPackageFormsContainer, IInternetConnectionStatusObserver
    {
        /// <summary>
        /// Addresses currently reported as failing, matched by AbsoluteUri ignoring case.
        /// ConnectionErrorHasOccurred adds to it, ConnectionWorksOK removes from it, and FillForms
        /// reads it.
        /// </summary>
        private List<Uri> unconnectableAddreses;
        /// <summary>
        /// Stays null while no package with a main form is shown. It gates both opening the
        /// expander on errors and saving the open state in ClearForms.
        /// </summary>
        private PackageForm firstMainForm;

        private IInternetConnectionStatusSupplier internetConnectionStatusSupplier;

        #region EVENTS
        public event EventHandler<ManageAttachmentsEventArgs> ManageAttachmentsEvent;
        public event EventHandler<ShowPackageFormEventArgs> ShowPackageFormEvent;
        public event EventHandler<AttachRelatedToPackageFormEventArgs> AttachRelatedFormEvent;
        public event EventHandler<ImportExistingPackageToPackageFormEventArgs> ImportExistingFormEvent;
        public event EventHandler<DetachPackageFormFromParentEventArgs> DetachPackageFormEvent;
        public event EventHandler<ReorderPackageFormEventArgs> ReoderPackageFormEvent;
        #endregion


        public bool IsExpanded
        {
            get { return mainExpander.IsExpanded; }
            set { mainExpander.IsExpanded = value; }
        }

        public PackageFormsExpander()
        {
            // The list is created before subscribing, so it is ready for any status callback.
            unconnectableAddreses = new List<Uri>();

            InitializeComponent();
            internetConnectionStatusSupplier = ConnectionChecker.Instance;
            internetConnectionStatusSupplier.Subscribe(this);            
        }
        /// <summary>
        /// Dodaje adres którego aktualnie do sprawdzenia nie można połączyć do listy.
        /// </summary>
        public void ConnectionErrorHasOccurred(Uri address)
        {
            if (address != null)
            {
                // An address already listed is ignored, so a repeated failure of the same address
                // does not open the panel again.
                if (unconnectableAddreses.Any(x => string.Compare(x.AbsoluteUri, address.AbsoluteUri, true) == 0))
                {
                    return;
                }
                unconnectableAddreses.Add(address);
                if (firstMainForm != null)
                {
                    // Dispatcher.Invoke runs the change on the control's own thread and waits for
                    // it, so the status callback can arrive from another thread.
                    Dispatcher.Invoke(new Action(delegate
                    {
                        IsExpanded = true;
                    }));
                }
            }


        }

        public void ConnectionWorksOK(Uri address)
        {
            if (address != null)
            {
                // Every entry that matches is removed. An address that was never listed leaves the
                // list unchanged.
                unconnectableAddreses.RemoveAll(x => string.Compare(x.AbsoluteUri, address.AbsoluteUri, true) == 0);
            }
        }

        public void FillForms(Package package, KonfiguracjaUzytkownika konfiguracjaUzytkownika)
        {
            bool isExpanded;
            if (package != null)
            {
                firstMainForm = package.GetFirstMainForm();
            }
            else
            {
                firstMainForm = null;
            }

            if (firstMainForm == null)
            {
                // The DataContext is still set, here to the package or null, so the inner control
                // drops any forms it showed before.
                Visibility = Visibility.Collapsed;
                attachedFormsControl.DataContext = package;
                return;
            }
            else
            {
                Visibility = Visibility.Visible;
                attachedFormsControl.DataContext = package;
            }


            // Order of choice: BASED_ON_LAST_SETTING uses the saved ShowAttachmentPanel flag, and
            // SHOW always opens. Any other value, or a null Ogolne, opens only while some address
            // is failing. For example, with one address in unconnectableAddreses and no setting,
            // the expander opens.
            if (konfiguracjaUzytkownika.Ogolne != null
                && konfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.BASED_ON_LAST_SETTING)
            {
                isExpanded = konfiguracjaUzytkownika.Ogolne.ShowAttachmentPanel;
            }
            else if (konfiguracjaUzytkownika.Ogolne != null
                && konfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.SHOW)
            {
                isExpanded = true;
            }
            else
            {
                isExpanded = unconnectableAddreses.Any();
            }

            this.IsExpanded = isExpanded;
        }

        public void ClearForms(KonfiguracjaUzytkownika konfiguracjaUzytkownika)
        {
            if (konfiguracjaUzytkownika != null
                && konfiguracjaUzytkownika.Ogolne != null
                && konfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.BASED_ON_LAST_SETTING)
            {
                // The state is saved only while a main form was shown. Otherwise IsExpanded
                // belongs to a collapsed control and would overwrite the remembered setting.
                if (firstMainForm != null)
                {
                    konfiguracjaUzytkownika.Ogolne.ShowAttachmentPanel = IsExpanded;
                    konfiguracjaUzytkownika.Zapisz();
                }
            }

            // Passing null collapses the control, clears its DataContext and sets firstMainForm to
            // null, then returns before reading the configuration.
            FillForms(null, konfiguracjaUzytkownika);
        }

        /// <summary>
        /// Each handler below forwards one event from attachedFormsControl unchanged, doing nothing
        /// when nobody has subscribed.
        /// </summary>
        private void AttachedFormsControl_ShowPackageFormEvent(object sender, ShowPackageFormEventArgs e)
        {
            if (ShowPackageFormEvent != null)
            {
                ShowPackageFormEvent(sender, e);
            }
        }

        private void AttachedFormsControl_AttachRelatedFormEvent(object sender, AttachRelatedToPackageFormEventArgs e)
        {
            if (AttachRelatedFormEvent != null)
            {
                AttachRelatedFormEvent(sender, e);
            }
        }

        private void AttachedFormsControl_DetachPackageFormEvent(object sender, DetachPackageFormFromParentEventArgs e)
        {
            if (DetachPackageFormEvent != null)
            {
                DetachPackageFormEvent(sender, e);
            }
        }

        private void AttachedFormsControl_ImportExistingFormEvent(object sender, ImportExistingPackageToPackageFormEventArgs e)
        {
            if (ImportExistingFormEvent != null)
            {
                ImportExistingFormEvent(sender, e);
            }
        }

        private void AttachedFormsControl_ReorderPackageFormEvent(object sender, ReorderPackageFormEventArgs e)
        {
            if (ReoderPackageFormEvent != null)
            {
                ReoderPackageFormEvent(sender, e);
            }
        }

        private void AttachedFormsControl_ManageAttachmentsEvent(object sender, ManageAttachmentsEventArgs e)
        {
            if (ManageAttachmentsEvent != null)
            {
                ManageAttachmentsEvent(sender, e);
            }
        }
    }
}
