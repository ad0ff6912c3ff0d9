/*
 * Code-behind for the manager window. It binds the window to its view model and forwards the
 * window's closing and closed events to the view model's commands.
 */
using System.Windows;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.Entities;
using ElectronicFinancialStatements.KasApi.Configuration;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DostawcaDrukowDruki.Entities;
using Nordazo.XmlTools.Signatures;
using ElectronicFinancialStatements.ExportPdf;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using ElectronicFinancialStatements.Enums;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.ViewModels;

namespace ElectronicFinancialStatements.Views
{
    public partial class FinancialStatementManagerWindow
    {
        #region Private Fields

        private readonly FinancialStatementViewModel _viewModel;

        #endregion

        #region Public Properties

        /// <summary>
        /// False when no view model is held. Otherwise it reads the view model's ShowUpo on each
        /// access, so it reflects the state at the time of reading.
        /// </summary>
        public bool ShowUpo => _viewModel?.ShowUpo ?? false;

        #endregion

        #region Constructors

        public FinancialStatementManagerWindow(FinancialStatementViewModel viewModel)
        {
            InitializeComponent();

            // The view model gets its back-reference to the window before binding, so the window
            // is already set once the bindings start using the view model.
            viewModel.ParentWindow = this;

            DataContext = viewModel;

            _viewModel = viewModel;
        }

        #endregion

        // The view model asks whether the window may close (a send in progress, unsaved changes)
        // and cancels its background tasks once it has closed.
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The cancel args are handed over before the base call, so any Cancel set by the
            // command is already in place when base.OnClosing runs.
            _viewModel.ViewWindowClosingCommand.Execute(e);
            base.OnClosing(e);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // The command is run with no parameter; the event args only go to the base class.
            _viewModel.ViewWindowClosedCommand.Execute(null);
            base.OnClosed(e);
        }
    }
}
