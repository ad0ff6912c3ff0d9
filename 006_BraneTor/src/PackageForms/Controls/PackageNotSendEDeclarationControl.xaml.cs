/*
 * Shows a message that one or more package forms have not been sent yet, and lists those forms in
 * an items control. Fill must be called after construction, because InitializeComponent creates
 * ItemsControlDruki. Fill makes the control its own data context so the XAML can bind to the two
 * text properties. It then points the items control at the view model and picks the wording from
 * the number of forms. Each text setter raises PropertyChanged with a property name obtained from
 * a lambda through MembersOf.GetName.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BraneTor.PackageForms.Entities;
using DrukProject.Entities.Package;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using ClassExtensionProject;
using System.Windows.Markup;

namespace BraneTor.PackageForms.Controls
{
    /// <summary>
    /// Interaction logic for PackageNotSendEDeclarationControl.xaml
    /// </summary>
    public partial class PackageNotSendEDeclarationControl : UserControl,IComponentConnector, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields stay null until Fill assigns them, so bound text is empty before then.
        /// </summary>
        private string _tekstFormularz;
        private string _tekstOpis;

        public string TekstFormularz
        {
            get
            {
                return this._tekstFormularz;
            }
            set
            {
                // Skips the notification when the same text is assigned again, for example when
                // Fill is repeated with the same form count.
                if ((value != this._tekstFormularz))
                {
                    this._tekstFormularz = value;
                    this.OnPropertyChanged(ClassExtensionProject.MembersOf<PackageNotSendEDeclarationControl>.GetName(__p => __p.TekstFormularz));
                }
            }
        }

        public string TekstOpis
        {
            get
            {
                return this._tekstOpis;
            }
            set
            {
                if ((value != this._tekstOpis))
                {
                    this._tekstOpis = value;
                    this.OnPropertyChanged(ClassExtensionProject.MembersOf<PackageNotSendEDeclarationControl>.GetName(__p => __p.TekstOpis));
                }
            }
        }
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void OnPropertyChanged(string propertyName)
        {
            // No handler is attached until a binding subscribes, so the null check avoids a
            // NullReferenceException.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public PackageNotSendEDeclarationControl()
        {
            InitializeComponent();
        }
        public void Fill(PackageNotSendEDeclarationControlViewModel viewModel)
        {
            // Bindings on the control resolve to its own properties, while the next line switches
            // only the items control to the view model.
            this.DataContext = this;
            this.ItemsControlDruki.DataContext = viewModel;

            // A null view model or a null form list leaves both texts at their previous values.
            if (viewModel != null)
            {
                if (viewModel.ListPackageForms != null)
                {
                    TekstFormularz = "Formularz nie został wysłany";
                    TekstOpis = "W celu wysłania naciśnij zielony przycisk \"Prześlij\"." + System.Environment.NewLine + "Podczas przesyłania nie zamykaj aplikacji.";
                    // A count of 0 or 1 keeps the single-form wording above, while 3 forms, for
                    // example, replace both texts with the plural wording.
                    if (viewModel.ListPackageForms.Count > 1)
                    {
                        TekstFormularz = "Formularze nie zostały wysłane";
                        TekstOpis = "W celu wysłania naciśnij przycisk \"Prześlij formularz\"." + System.Environment.NewLine + "Podczas przesyłania nie zamykaj aplikacji.";
                    }
                }
            }
          
        }
 
    }
    
}
