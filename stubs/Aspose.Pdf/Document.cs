// Stand-in for Aspose.Pdf Document, Page, PageInfo, DocumentInfo (Aspose.PDF for .NET, paid licence, not served): only the members BraneTor calls, on PDFsharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public class Document : IDisposable
    {
        static Document()
        {
            SystemFontResolver.Register();
        }

        internal PdfDocument Pdf { get; private set; }

        public Document()
        {
            Pdf = new PdfDocument();
            Pages = new PageCollection(this);
        }

        public Document(string fileName) : this(PdfReader.Open(new MemoryStream(File.ReadAllBytes(fileName)), PdfDocumentOpenMode.Modify))
        {
        }

        /// <summary>An XPS file is turned into PDF pages, one picture a page (this needs WPF: Windows only).</summary>
        public Document(string fileName, XpsLoadOptions options) : this(XpsPages.ToPdf(fileName))
        {
        }

        private Document(PdfDocument pdf)
        {
            Pdf = pdf;
            Pages = new PageCollection(this);
            foreach (PdfPage pdfPage in pdf.Pages)
            {
                Pages.Wrap(pdfPage);
            }
        }

        public PageCollection Pages { get; }

        /// <summary>Size and margins given to the pages added later.</summary>
        public PageInfo PageInfo { get; } = new PageInfo();

        /// <summary>Lays out the paragraphs added to the pages so far, adding pages where they overflow.</summary>
        public void ProcessParagraphs()
        {
            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].Layout();
            }
        }

        public void Save(string outputFileName)
        {
            ProcessParagraphs();
            // Without a licence Aspose.Pdf also marks its output as an evaluation copy. This stub
            // writes its own red line of text instead.
            if (!License.IsLicensed)
            {
                foreach (Page page in Pages)
                {
                    page.MarkEvaluation();
                }
            }
            Pdf.Save(outputFileName);
        }

        /// <summary>
        /// Does nothing in this stub. In Aspose.Pdf it releases the document's cached resources.
        /// </summary>
        public void FreeMemory()
        {
        }

        public void Dispose()
        {
            Pdf?.Dispose();
            Pdf = null;
        }
    }

    /// <summary>The pages of a document, numbered from 1.</summary>
    public class PageCollection : IEnumerable<Page>
    {
        private readonly Document document;
        private readonly List<Page> pages = new List<Page>();

        internal PageCollection(Document document)
        {
            this.document = document;
        }

        internal int Count => pages.Count;

        /// <summary>
        /// Zero-based and internal here, unlike Aspose.Pdf, whose public page indexer counts from
        /// 1.
        /// </summary>
        internal Page this[int index] => pages[index];

        public Page Add()
        {
            return Insert(pages.Count, document.PageInfo);
        }

        internal Page Insert(int index, PageInfo info)
        {
            Page page = new Page(document, document.Pdf.Pages.Insert(index), info.Copy());
            pages.Insert(index, page);
            return page;
        }

        internal int IndexOf(Page page) => pages.IndexOf(page);

        internal void Wrap(PdfPage pdfPage)
        {
            pages.Add(new Page(document, pdfPage, new PageInfo { Width = pdfPage.Width.Point, Height = pdfPage.Height.Point }));
        }

        public IEnumerator<Page> GetEnumerator() => pages.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Page
    {
        private readonly Document document;
        private PageInfo pageInfo;
        private int laidOut;
        private double cursor = -1;
        private bool evaluationMarked;

        internal Page(Document document, PdfPage pdfPage, PageInfo info)
        {
            this.document = document;
            PdfPage = pdfPage;
            PageInfo = info;
        }

        internal PdfPage PdfPage { get; }

        public Paragraphs Paragraphs { get; } = new Paragraphs();

        public PageInfo PageInfo
        {
            get { return pageInfo; }
            set
            {
                pageInfo = value;
                PdfPage.Width = XUnit.FromPoint(value.Width);
                PdfPage.Height = XUnit.FromPoint(value.Height);
            }
        }

        /// <summary>Draws the stamp on this page now.</summary>
        public void AddStamp(Stamp stamp)
        {
            using (XGraphics graphics = Graphics())
            {
                stamp.Draw(graphics, PageInfo);
            }
        }

        internal XGraphics Graphics() => XGraphics.FromPdfPage(PdfPage);

        internal double Top => PageInfo.Margin.Top;

        internal double Bottom => PageInfo.Height - PageInfo.Margin.Bottom;

        /// <summary>Lays out the paragraphs added since the last layout, below what is already there.</summary>
        internal void Layout()
        {
            if (laidOut == Paragraphs.Count)
            {
                return;
            }
            Flow flow = new Flow(this, cursor < 0 ? Top : cursor);
            for (; laidOut < Paragraphs.Count; laidOut++)
            {
                Paragraphs[laidOut].Layout(flow);
            }
            flow.Close();
        }

        /// <summary>A page added after this one, with its size and margins, where an overflow goes on.</summary>
        internal Page NextPage(double usedTo)
        {
            cursor = usedTo;
            return document.Pages.Insert(document.Pages.IndexOf(this) + 1, PageInfo);
        }

        internal void EndAt(double usedTo)
        {
            cursor = usedTo;
        }

        internal void MarkEvaluation()
        {
            if (evaluationMarked)
            {
                return;
            }
            evaluationMarked = true;
            using (XGraphics graphics = Graphics())
            {
                graphics.DrawString("Evaluation only: no PDF library licence is set.", new XFont("Arial", 8), XBrushes.Red, new XPoint(10, 12));
            }
        }
    }

    public class PageInfo
    {
        public double Width { get; set; } = PageSize.A4.Width;

        public double Height { get; set; } = PageSize.A4.Height;

        public MarginInfo Margin { get; set; } = new MarginInfo(90, 72, 90, 72);

        internal PageInfo Copy() => new PageInfo { Width = Width, Height = Height, Margin = Margin };
    }

    public class PageSize
    {
        private PageSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public static PageSize A4 => new PageSize(595, 842);

        public double Width { get; }

        public double Height { get; }
    }

    public class MarginInfo
    {
        internal MarginInfo()
        {
        }

        public MarginInfo(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; set; }

        public double Bottom { get; set; }

        public double Right { get; set; }

        public double Top { get; set; }
    }

    /// <summary>The metadata of a document; what is set here is written with the document.</summary>
    public class DocumentInfo
    {
        private readonly PdfDocumentInformation info;

        public DocumentInfo(Document document)
        {
            info = document.Pdf.Info;
        }

        public string Author
        {
            get { return info.Author; }
            set { info.Author = value ?? string.Empty; }
        }

        public string Subject
        {
            get { return info.Subject; }
            set { info.Subject = value ?? string.Empty; }
        }

        public string Title
        {
            get { return info.Title; }
            set { info.Title = value ?? string.Empty; }
        }
    }

    public class XpsLoadOptions
    {
    }
}
