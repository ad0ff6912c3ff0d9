namespace BraneTor
{
    /// <summary>
    /// A PDF report the main window writes and then opens: the document and the file it was saved to.
    /// </summary>
    public class ZapiszDoPdfEntity
    {
        public Aspose.Pdf.Document Dokument;

        public string sciezkaPlik;
    }
}
