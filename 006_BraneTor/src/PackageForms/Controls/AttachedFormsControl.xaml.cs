/*
 * Code-behind for a user control that passes events from the attached-form controls inside it up
 * to its own subscribers. Most handlers re-raise the matching public event with the sender and
 * arguments unchanged. The detach request is the exception: this control adds its own DataContext
 * as the parent package form and becomes the sender.
 */
using System;
using System.Windows.Controls;
using BraneTor.PackageForms.Events;
using DrukProject.Entities.Package;

namespace BraneTor.PackageForms.Controls
{
    /// <summary>
    /// Logika interakcji dla klasy AttachedFormsControl.xaml
    /// </summary>
    public partial class AttachedFormsControl : UserControl
    {
        #region Events
        public event EventHandler<ManageAttachmentsEventArgs> ManageAttachmentsEvent;

        public event EventHandler<ShowPackageFormEventArgs> ShowPackageFormEvent;

        public event EventHandler<AttachRelatedToPackageFormEventArgs> AttachRelatedFormEvent;

        public event EventHandler<ImportExistingPackageToPackageFormEventArgs> ImportExistingFormEvent;

        public event EventHandler<DetachPackageFormFromParentEventArgs> DetachPackageFormEvent;
        #endregion

        public AttachedFormsControl()
        {
            InitializeComponent();
        }

        #region Event Handlers
        private void AttachedFormControl_ShowPackageFormEvent(object sender, ShowPackageFormEventArgs e)
        {
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a null invocation; the other handlers
            // follow the same pattern.
            var handler = ShowPackageFormEvent;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void AttachedFormControl_AddRelatedFormEvent(object sender, AttachRelatedToPackageFormEventArgs e)
        {
            var handler = AttachRelatedFormEvent;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Turns a child's request to be detached into an event that also names the parent: the
        /// child form comes from e.PackageForm and the parent is this control's DataContext.
        /// </summary>
        private void AttachedFormControl_ParentFormPleaseDetachMeEvent(object sender, DetachPackageFormEventArgs e)
        {
            var pakietDetachedForm = DataContext as PackageForm;

            // If DataContext is not a PackageForm, the request is dropped and no event is raised.
            if (pakietDetachedForm != null)
            {
                var handler = DetachPackageFormEvent;

                if (handler != null)
                {
                    handler(this, new DetachPackageFormFromParentEventArgs(e.PackageForm, pakietDetachedForm));
                }
            }
        }

        private void AttachedFormControl_DetachPackageFormEvent(object sender, DetachPackageFormFromParentEventArgs e)
        {
            var handler = DetachPackageFormEvent;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void AttachedFormControl_ImportExistingPackageEvent(object sender, ImportExistingPackageToPackageFormEventArgs e)
        {
            var handler = ImportExistingFormEvent;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Raised when a nested control asks to reorder a form; it is relayed with the original
        /// sender and arguments like the others.
        /// </summary>
        public event EventHandler<ReorderPackageFormEventArgs> ReorderPackageFormEvent;

        private void AttachedFormControl_ReoderFormEvent(object sender, ReorderPackageFormEventArgs e)
        {
            var handler = ReorderPackageFormEvent;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void AttachedFormControl_ManageAttachmentsEvent(object sender, ManageAttachmentsEventArgs e)
        {
            var handler = ManageAttachmentsEvent;

            if (handler != null)
            {
                handler(sender, e);
            }

        }
        #endregion
    }
}
