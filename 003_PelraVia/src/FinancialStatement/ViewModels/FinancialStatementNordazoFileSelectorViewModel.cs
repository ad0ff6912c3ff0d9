/*
 * Holds the list of candidate files the selector control shows. PropertyChanged is raised only
 * when the whole list reference is replaced, so adding, removing or changing items in the existing
 * list sends no notification to bindings.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PelraVia.FinancialStatement.ViewModels
{
    public class FinancialStatementNordazoFileSelectorViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for FileInfosToChoose; stays null until the setter is first called.
        /// </summary>
        List<FinancialStatementNordazoFileToChoose> m_fileInfosToChoose;

        public List<FinancialStatementNordazoFileToChoose> FileInfosToChoose
        {
            get { return m_fileInfosToChoose; }
            set
            {
                m_fileInfosToChoose = value;
                this.OnPropertyChanged("FileInfosToChoose");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
