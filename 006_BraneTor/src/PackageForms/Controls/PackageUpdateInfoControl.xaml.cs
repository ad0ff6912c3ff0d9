/*
 * Displays package update information by using the view model given to Fill as the binding source
 * for the whole control.
 */
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using BraneTor.PackageForms.Entities;
using System.Windows.Markup;

namespace BraneTor.PackageForms.Controls
{
    /// <summary>
    /// Interaction logic for PackageUpdateInfoControl.xaml
    /// </summary>
    public partial class PackageUpdateInfoControl : UserControl,IComponentConnector
    {
        public PackageUpdateInfoControl()
        {
            InitializeComponent();
        }
        public void Fill(PackageUpdateInfoControlViewModel viewModel)
        {
            // A later Fill call replaces the data context, so every binding in the control follows
            // the new view model.
            this.DataContext = viewModel;
        }

    }

}
