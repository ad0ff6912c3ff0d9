using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// Gives the chosen pages of a document (numbers from 1, in the order given) as a document of their own, for the
    /// preview and for the printer. For the preview the numbers outside the document are left out; for printing the
    /// pages are taken as given, so a number past the last page fails the print instead of shortening it.
    /// </summary>
    public class PageRangePaginator : DocumentPaginator
    {
        private readonly DocumentPaginator paginator;

        private readonly List<int> numeryStron;

        public PageRangePaginator(DocumentPaginator paginator, List<int> numeryStron, bool czyWydruk)
        {
            this.paginator = paginator;
            this.numeryStron = czyWydruk
                ? numeryStron.ToList()
                : numeryStron.Where(numer => numer >= 1 && numer <= paginator.PageCount).ToList();
        }

        public override DocumentPage GetPage(int pageNumber) => paginator.GetPage(numeryStron[pageNumber] - 1);

        public override bool IsPageCountValid => true;

        public override int PageCount => numeryStron.Count;

        public override Size PageSize
        {
            get { return paginator.PageSize; }
            set { paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source => paginator.Source;
    }
}
