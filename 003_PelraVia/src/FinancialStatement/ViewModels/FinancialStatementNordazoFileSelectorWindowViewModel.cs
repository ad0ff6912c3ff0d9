/*
 * Wraps the selector's view model for a dialog window and exposes an accept command. The command
 * is enabled only while some listed file has IsSelected set. When run, it sets the owner window's
 * DialogResult to true and closes the window. OwnerWindow must be assigned first, which the
 * window's view-model constructor does, or accepting does nothing.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PelraVia.FinancialStatement.ViewModels
{
    public class FinancialStatementNordazoFileSelectorWindowViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        FinancialStatementNordazoFileSelectorViewModel m_selectorControlViewModel;

        public FinancialStatementNordazoFileSelectorViewModel SelectorControlViewModel
        {
            get { return m_selectorControlViewModel; }
            set
            {
                m_selectorControlViewModel = value;
                this.OnPropertyChanged("SelectorControlViewModel");
            }
        }

        public FinancialStatementNordazoFileToChoose SelectedNordazoFile
        {
            get
            {
                // Null when the view model or list is null or nothing is selected; if several
                // items are selected, the first in list order wins.
                return this.SelectorControlViewModel?.FileInfosToChoose?.FirstOrDefault(x => x.IsSelected);
            }
        }

        /// <summary>
        /// Set by the window that hosts this view model; null means AcceptSelection has no window
        /// to close.
        /// </summary>
        Window m_ownerWindow;
        public Window OwnerWindow
        {
            get { return m_ownerWindow; }
            set { m_ownerWindow = value; }
        }

        public FinancialStatementNordazoFileSelectorWindowViewModel(FinancialStatementNordazoFileSelectorViewModel selectorControlViewModel)
        {
            this.SelectorControlViewModel = selectorControlViewModel;
        }

        public ICommand AcceptSelectionCommand
        {
            get
            {
                // A new command object is built on every read of this property.
                return new Nordazo.WpfCommandsApi.GenericRelayCommand<object>(
                        commandParameter => this.AcceptSelection(),
                        commandParameter =>  this.AcceptSelectionPossible());
            }
        }

        private void AcceptSelection()
        {
            if (this.OwnerWindow != null)
            {
                // Assigned before Close so that the code which showed the dialog reads true as its
                // result.
                this.OwnerWindow.DialogResult = true;
            }

            this.OwnerWindow?.Close();
        }

        private bool AcceptSelectionPossible()
        {
            // Reads the list live, so each can-execute query reflects the current IsSelected
            // flags.
            return this.SelectedNordazoFile != null;
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
