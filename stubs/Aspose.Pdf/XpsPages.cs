// Part of the Aspose.Pdf stand-in (not served): XPS pages rendered by WPF into pictures on PDF pages; WPF runs on Windows only.
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Pdf
{
    internal static class XpsPages
    {
        private const double Dpi = 150;

        internal static PdfDocument ToPdf(string fileName)
        {
            PdfDocument pdf = new PdfDocument();
            using (XpsDocument xps = new XpsDocument(fileName, FileAccess.Read))
            {
                DocumentPaginator paginator = xps.GetFixedDocumentSequence().DocumentPaginator;
                for (int i = 0; i < paginator.PageCount; i++)
                {
                    DocumentPage page = paginator.GetPage(i);
                    // Each page becomes a 150-dpi picture, so its text cannot be selected or
                    // searched, unlike the XPS conversion in Aspose.Pdf.
                    RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(page.Size.Width * Dpi / 96), (int)(page.Size.Height * Dpi / 96), Dpi, Dpi, PixelFormats.Pbgra32);
                    bitmap.Render(page.Visual);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    MemoryStream png = new MemoryStream();
                    encoder.Save(png);
                    png.Position = 0;

                    PdfPage pdfPage = pdf.AddPage();
                    pdfPage.Width = XUnit.FromPoint(page.Size.Width * 72 / 96);
                    pdfPage.Height = XUnit.FromPoint(page.Size.Height * 72 / 96);
                    using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                    using (XImage image = XImage.FromStream(png))
                    {
                        graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                    }
                }
            }
            return pdf;
        }
    }
}
