/*
 * Pairs one online declaration file's information with a selection flag, so that a list of files
 * can be shown and chosen from; bound views are notified through PropertyChanged.
 */
namespace PelraVia.FinancialStatement.ViewModels
{
    using PelraVia.FinancialStatement.Tools.FileDownloader;
    using System.ComponentModel;

    public class FinancialStatementNordazoFileToChoose : INotifyPropertyChanged
    {
        private bool isSelected;

        private FinancialStatementOnlineFileInfo financialStatementFileInfo;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            // Raises the event only on an actual change, so assigning the same flag again does not
            // notify.
            set
            {
                {
                    if (this.isSelected != value)
                    {
                        this.isSelected = value;
                        this.OnPropertyChanged("IsSelected");
                    }
                }
            }
        }

        public FinancialStatementOnlineFileInfo FinancialStatementFileInfo
        {
            get { return this.financialStatementFileInfo; }

            // Unlike IsSelected, this setter notifies on every assignment, even of the same
            // reference.
            set
            {
                this.financialStatementFileInfo = value;
                this.OnPropertyChanged("FinancialStatementFileInfo");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
