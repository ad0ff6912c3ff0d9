namespace BraneTor.PackageForms.Controls
{
    #region USING

    using System;
    using System.Windows;
    using DrukProject.Entities.Package;
    using Events;

    #endregion

    /// <summary>
    /// Interaction logic for RelatedFormControl.xaml
    /// </summary>
    public partial class RelatedFormControl
    {
        #region PROPERTIES

        #region Events

        /// <summary>
        /// Zdarzenie do włączenia powiązanego dokumentu do dokumentu nadrzędnego.
        /// </summary>
        public event EventHandler<AttachRelatedFormEventArgs> ParentAttachMeEvent;

        /// <summary>
        /// Zdarzenie do zaimportowania danych z dokumentu powiązanego do nadrzędnego.
        /// </summary>
        public event EventHandler<ImportExistingPackageFormEventArgs> ParentImportMeFromPackageEvent;

        #endregion

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Zdarzenie przyczepiania dokumentu do nadrzędnego.
        /// </summary>
        private void OnParentAttachMeEvent(object sender, RoutedEventArgs e)
        {
            // DataContext is cast with "as", so a control bound to anything other than a
            // RelatedForm yields null here and the click does nothing, rather than throwing.
            var model = this.DataContext as RelatedForm;

            // The event is raised only when a host has subscribed and the model is present; the
            // button and the first context menu item both route here.
            if (null != ParentAttachMeEvent && null != model)
                ParentAttachMeEvent(this, new AttachRelatedFormEventArgs(model));
        }

        /// <summary>
        /// Zdarzenie importu danych z powiązanego dokumentu do nadrzędnego.
        /// </summary>
        private void OnParentImportMeFromPackageEvent(object sender, RoutedEventArgs e)
        {
            // Same rule as attaching: a non-RelatedForm DataContext gives null and silently
            // suppresses the import request.
            var model = this.DataContext as RelatedForm;
            
            if (null != ParentImportMeFromPackageEvent && null != model)
                ParentImportMeFromPackageEvent(this, new ImportExistingPackageFormEventArgs(model));
        }

        #endregion
    }
}
