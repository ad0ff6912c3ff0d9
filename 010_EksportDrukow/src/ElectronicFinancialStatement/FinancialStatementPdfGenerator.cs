namespace EksportDrukow.ElectronicFinancialStatement
{
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using Aspose.Pdf;
  using Aspose.Pdf.Text;
  using DostawcaDrukowProject.Entities;
  using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
  using DrukProject.Interfejsy;
  using EksportDrukow.Helpers;
  using EksportDrukow.Interfaces;
  using Nordazo.PdfConverter;
  using WzoryDrukowUstawienia;

  /// <summary>
  /// The additional information of a financial statement's main form, appended to its export when its configuration
  /// allows it: one temporary PDF with the entries' descriptions followed by the entries' attached PDF files, the
  /// footer on every page unless the user's setting leaves it out.
  /// </summary>
  public class FinancialStatementPdfGenerator : IAdditionalInformationPdfGenerator, IPdfDocumentFooterGenerator
  {
    private const string Naglowek = "Informacja dodatkowa";

    private readonly PdfConverter pdfConverter;

    public FinancialStatementPdfGenerator(PdfConverter pdfConverter)
    {
      this.pdfConverter = pdfConverter;
    }

    public List<AdditionalPdfInfo> GeneratePdfFilesForAdditionalInformation(DostawcaDrukow formsProvider, string footerText, bool dontGenerateFooterUserSetting)
    {
      List<AdditionalPdfInfo> result = new List<AdditionalPdfInfo>();
      IGeneralFormsContainerElement mainForm = formsProvider?.GetFormsContainer()?.GetMainForm();
      AdditionalInformation additionalInformation = mainForm?.FinancialStatementAdditionalInformation;
      // Returns an empty list, never null, when there are no entries or the configuration does not
      // allow appending.
      if (additionalInformation?.Entries == null || !additionalInformation.Entries.Any()
          || additionalInformation.Configuration == null || !additionalInformation.Configuration.CanAppendFinancialStatementAdditionalInfo)
      {
        return result;
      }

      // Attachment paths can only be resolved through the opened form; without it no temporary
      // file is created.
      OtwartyDruk openedForm = formsProvider.DrukPobierz(mainForm.Id);
      if (openedForm == null)
      {
        return result;
      }

      // A random name in the temp folder keeps concurrent exports apart; the file is not deleted
      // here, only its path is handed back.
      string filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Ustawienia.PlikPdfRozszerzenie);
      using (Document document = new Document())
      {
        Page page = document.Pages.Add();
        page.Paragraphs.Add(new TextFragment(Naglowek) { TextState = { FontSize = 14 } });
        // Entries with a file but no description add no paragraph here; their attachments are
        // still joined below.
        foreach (AdditionalInformationEntry entry in additionalInformation.Entries.Where(x => !string.IsNullOrWhiteSpace(x.Description)))
        {
          page.Paragraphs.Add(new TextFragment(entry.Description) { Margin = new MarginInfo(0, 0, 0, 10) });
        }
        // Saved before joining because GlueDocuments works on file paths.
        document.Save(filePath);
      }

      // Attachments in the entries' order; only PDF files can be joined.
      foreach (AdditionalInformationEntry entry in additionalInformation.Entries.Where(x => x.File != null))
      {
        string attachmentPath = openedForm.GetPathToTheFinancialStatementAdditionalInformationFile(entry.File);
        // The extension comparison ignores case, so ".PDF" also qualifies; attachments with other
        // extensions are skipped without notice.
        if (string.Compare(Path.GetExtension(attachmentPath), Ustawienia.PlikPdfRozszerzenie, true) == 0)
        {
          pdfConverter.GlueDocuments(filePath, attachmentPath);
        }
      }

      // Added after joining so attachment pages get the footer too; the file is reopened and saved
      // over itself.
      if (!dontGenerateFooterUserSetting && !string.IsNullOrEmpty(footerText))
      {
        using (Document document = new Document(filePath))
        {
          PdfDocumentAddFooter(document, footerText);
          document.Save(filePath);
        }
      }

      result.Add(new AdditionalPdfInfo(filePath, true));
      return result;
    }

    public void PdfDocumentAddFooter(Document document, string footerText)
    {
      foreach (Page page in document.Pages)
      {
        page.AddStamp(new TextStamp(footerText)
        {
          BottomMargin = 10,
          HorizontalAlignment = HorizontalAlignment.Center,
          VerticalAlignment = VerticalAlignment.Bottom,
          TextState = { FontSize = 8 }
        });
      }
    }
  }
}
