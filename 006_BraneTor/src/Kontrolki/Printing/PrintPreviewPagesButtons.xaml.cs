/*
 * Shows one button per page number and keeps track of the selected page. Fill builds the page
 * list, numbers its entries from 1, selects the first and binds the list as DataContext. Button
 * clicks then move the selection and raise ButtonStronaClickedEvent. GetCurrentPage reads the same
 * list, so it returns null before Fill is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraneTor.Kontrolki.Printing.Entities;
using BraneTor.Kontrolki.Printing.Events;

namespace BraneTor.Kontrolki.Printing
{
    /// <summary>
    ///     Interaction logic for PrintPreviewPagesButtons.xaml
    /// </summary>
    public partial class PrintPreviewPagesButtons : UserControl
    {
        public event EventHandler<ButtonStronaClickEventArgs> ButtonStronaClickedEvent;

        private List<PageNumberInfo> _pages;

        public PrintPreviewPagesButtons()
        {
            InitializeComponent();
        }

        public void Fill(IEnumerable<int> pageNumbers)
        {
            // The old list is emptied before it is replaced, so anything still holding it sees no
            // pages.
            if (_pages != null)
                _pages.Clear();

            _pages = new List<PageNumberInfo>();
            // Index is 1-based: page numbers 5 and 9 get Index 1 and 2.
            var i = 0;

            foreach (var pageNumber in pageNumbers)
            {
                _pages.Add(new PageNumberInfo {PageNumber = pageNumber, IsSelected = false, Index = ++i});
            }

            // An empty sequence leaves nothing selected, so GetCurrentPage then returns null.
            if (_pages.Any())
                _pages.First().IsSelected = true;

            DataContext = _pages;
        }

        public PageNumberInfo GetCurrentPage()
        {
            if (_pages == null)
                return null;

            return _pages.FirstOrDefault(x => x.IsSelected);
        }

        private void ButtonNumerStrony_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as ButtonNumerStrony;
            PageNumberInfo pageNumberInfo = null;

            if (button != null)
                pageNumberInfo = button.DataContext as PageNumberInfo;

            if (pageNumberInfo == null)
                return;

            // All flags are cleared first, so only the clicked page ends up selected.
            _pages.ForEach(x => x.IsSelected = false);

            pageNumberInfo.IsSelected = true;

            var eventHandler = ButtonStronaClickedEvent;
            eventHandler?.Invoke(this, new ButtonStronaClickEventArgs(pageNumberInfo));
        }
    }
}
