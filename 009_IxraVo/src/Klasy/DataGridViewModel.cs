/*
 * Pages a grid of Dokument records for a WPF view, 100 at a time. Sort and filter setters keep
 * their values in fields, and RefreshDokuments passes the current zero-based offset, page size,
 * sort and every filter to KolekcjaDane.PobierzDokumenty. That call returns one page and writes
 * the total count through an out parameter. Change notifications then update the bound range
 * labels. The four paging commands move the offset and reload, and their enable checks rely on the
 * total from the last load.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using BazaKontrahentowProject.Entities;
using ClassExtensionProject;
using WpfHelper;
using IxraVo.LanguageExtensions;

namespace IxraVo.Klasy
{
    public class DataGridViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region properties

        private ObservableCollection<Dokument> _Dokuments;
		public ObservableCollection<Dokument> DokumentyKolekcja
        {
            get
            {
				return _Dokuments;
            }

            private set
            {
				// A notification is raised only when a different collection instance is assigned,
				// so replacing the collection with the same reference stays silent.
				if (_Dokuments != value)
                {
					_Dokuments = value;
					this.OnPropertyChanged(MembersOf<DataGridViewModel>.GetName(obj => obj.DokumentyKolekcja));
                }
            }
        }

        private int _StartDataGrid = 0;

        public int Start
        {
            get
            {
                // This is the one-based number of the first row shown, so offset 0 is displayed as
                // 1.
                return _StartDataGrid + 1;
            }
        }

        private readonly int _Quantity = 100;

        public int Stop
        {
            get
            {
                // This is clamped to the total for the last, partial page. With offset 200 and a
                // total of 250 it gives 250; with offset 100 it gives 200.
                if (_StartDataGrid + _Quantity >= _TotalQuantity)
                    return _TotalQuantity;
                else
                    return _StartDataGrid + _Quantity;
            }
        }

        /// <summary>
        /// It is written by the out argument in RefreshDokuments, or set to 1 by
        /// LoadExistingDocument, and it drives Stop and the Next and Last checks.
        /// </summary>
        private int _TotalQuantity;
        public int CalkowitaIlosc
        {
            get { return _TotalQuantity; }
        }

        private string _SortColumn;
        private bool _SortDirectionIsAscending;

        private CreationDateFilterItem CreationDateFilter;
        private int Miesiac;

        private AdditionalDocumentFilter AdditionalDocumentFilterInput;

        private int ArchiveFilter;

        public ICommand FirstCommand
        {
            get
            {
                if (_firstCommand == null)
                    _firstCommand = new RelayCommand(FirstExecute, FirstCanExecute);
                return _firstCommand;
            }
        }

        public ICommand PreviousCommand
        {
            get
            {
                if (_previousCommand == null)
                    _previousCommand = new RelayCommand(PreviousExecute, PreviousCanExecute);
                return _previousCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if (_nextCommand == null)
                    _nextCommand = new RelayCommand(NextExecute, NextCanExecute);
                return _nextCommand;
            }
        }

        public ICommand LastCommand
        {
            get
            {
                if (_lastCommand == null)
                    _lastCommand = new RelayCommand(LastExecute, LastCanExecute);
                return _lastCommand;
            }
        }

        #endregion

        #region executions
        /// <summary>
        /// The data reloads immediately but the offset is kept, so the same page position is shown
        /// in the new order.
        /// </summary>
        public void Sortuj(string kolumnaSortowania, bool ascending)
        {
            _SortColumn = kolumnaSortowania;
            _SortDirectionIsAscending = ascending;

            RefreshDokuments();
        }

        /// <summary>
        /// This setter and the other filter setters below only store their value; the grid changes
        /// after a later RefreshDokuments call.
        /// </summary>
        public void SetYearFilter(CreationDateFilterItem creationDateFilter)
        {
            CreationDateFilter = creationDateFilter;
        }

        public void SetMonthFilter(int month)
        {
            Miesiac = month;
        }

        public void SetArchiveFilter(int filter)
        {
            ArchiveFilter = filter;
        }

        public int GetArchiveFilter()
        {
            return ArchiveFilter;
        }

        public void SetAdditionalDocumentFilter(AdditionalDocumentFilter additionalDocumentFilter)
        {
            AdditionalDocumentFilterInput = additionalDocumentFilter;
        }

        /// <summary>
        /// This resets to the first page without reloading, so it is meant to precede
        /// RefreshDokuments after a filter change.
        /// </summary>
        public void StartReset()
        {
            this._StartDataGrid = 0;
        }

        public void RefreshDokuments()
        {
            this.DokumentyKolekcja = KolekcjaDane.PobierzDokumenty(_StartDataGrid, _Quantity, _SortColumn, _SortDirectionIsAscending, out _TotalQuantity, CreationDateFilter, Miesiac, AdditionalDocumentFilterInput, ArchiveFilter);
            this.OnPropertyChanged(MembersOf<DataGridViewModel>.GetName(o => o.Start));
            this.OnPropertyChanged(MembersOf<DataGridViewModel>.GetName(o => o.Stop));
            this.OnPropertyChanged(MembersOf<DataGridViewModel>.GetName(o => o.CalkowitaIlosc));
        }

        /// <summary>
        /// A null document leaves everything unchanged. Otherwise the grid holds just this document
        /// and the total becomes 1. No notifications are raised for Start, Stop or CalkowitaIlosc,
        /// so their bound values keep the earlier figures.
        /// </summary>
        public void LoadExistingDocument(Dokument document)
        {
            if (document != null)
            {
                this.DokumentyKolekcja = new ObservableCollection<Dokument>()
                {
                    document
                };

                this._TotalQuantity = this.DokumentyKolekcja.Count();
            }
        }

        #region command initializations

        public DataGridViewModel()
        {
            _Quantity = 100;
            // The default sort is on Id until Sortuj is called.
            this._SortColumn = MembersOf<Dokument>.GetName(o => o.Id);
        }

        private void FirstExecute(object parameter)
        {
            this._StartDataGrid = 0;
            RefreshDokuments();
        }

        private bool FirstCanExecute(object parameter)
        {
            // This is true only when the grid is past the first page; at offset 100 it gives 0 >=
            // 0.
            return this._StartDataGrid - _Quantity >= 0 ? true : false;
        }

        private void PreviousExecute(object parameter)
        {
            this._StartDataGrid -= this._Quantity;
            RefreshDokuments();
        }

        private bool PreviousCanExecute(object parameter)
        {
            return this._StartDataGrid - _Quantity >= 0 ? true : false;
        }

        private void NextExecute(object parameter)
        {
            this._StartDataGrid += this._Quantity;
            RefreshDokuments();
        }

        private bool NextCanExecute(object parameter)
        {
            // This is true while rows remain beyond the current page; at offset 0 with a total of
            // 100 it is false.
            return this._StartDataGrid + _Quantity < _TotalQuantity;
        }

        private void LastExecute(object parameter)
        {
            // With a total of 250 this gives (2-1)*100 = 100, and the remainder of 50 adds 100 to
            // reach 200 (rows 201–250). With a total of 300 it gives 200 and adds nothing.
            this._StartDataGrid = ((this._TotalQuantity / this._Quantity) - 1) * this._Quantity;
            this._StartDataGrid += _TotalQuantity % _Quantity == 0 ? 0 : _Quantity;
            RefreshDokuments();
        }

        private bool LastCanExecute(object parameter)
        {
            return this._StartDataGrid + _Quantity < _TotalQuantity;
        }

        private ICommand _firstCommand;
        private ICommand _previousCommand;
        private ICommand _nextCommand;
        private ICommand _lastCommand;
        #endregion
        #endregion
    }
}
