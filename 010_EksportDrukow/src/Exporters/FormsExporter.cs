namespace EksportDrukow.Exporters
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Printing;
  using System.Threading;
  using System.Windows;
  using System.Windows.Documents;
  using Aspose.Pdf;
  using Aspose.Pdf.Text;
  using DostawcaDrukowProject.Entities;
  using DrukProject.Enums;
  using DrukProject.Interfejsy;
  using EksportDrukow.ElectronicFinancialStatement;
  using EksportDrukow.Enums;
  using EksportDrukow.Events;
  using EksportDrukow.Helpers;
  using EksportDrukow.Interfaces;
  using EksportDrukow.Signatures;
  using Nordazo.PdfConverter;
  using Nordazo.XmlTools.Signatures;
  using WzoryDrukowDrukowanie;
  using WzoryDrukowDrukowanie.Entities.PrintSettings;
  using WzoryDrukowDrukowanie.Tools;
  using WzoryDrukowUstawienia;

  /// <summary>
  /// Exports the forms of an opened package to PDF the way printing builds them: 047's pages of every form with the
  /// footer, fitted to A4 paper, written to a temporary XPS file and converted by 028's PdfConverter, followed by the
  /// financial statement's additional information and a page listing the signatures of the signed documents. Only
  /// PDF is handled; another format is reported as an undefined export kind. Each state change is raised through
  /// EksportStatusChangeEvent; a paused export waits between its steps until it is resumed.
  /// </summary>
  public class FormsExporter : IFormsExporter
  {
    private const string PodpisySprawozdania = "Podpisy sprawozdania finansowego";

    private const string PodpisyDeklaracji = "Podpisy ostatniej deklaracji";

    private readonly ITextsProvider textsProvider;
    private readonly IGeneralFormsContainer formsContainer;
    private readonly DostawcaDrukow dostawcaDrukow;
    private readonly string trescStopki;
    private readonly FormatDruku formatDruku;
    private readonly bool generateAdditionalInfo;
    private readonly IEnumerable<DocumentSignatures> documentsSignatures;
    private readonly PdfConverter pdfConverter;
    private readonly DocumentMetadataSetter metadane = new DocumentMetadataSetter();
    private readonly ManualResetEvent wznowienie = new ManualResetEvent(true);

    public FormsExporter(ITextsProvider textsProvider, IGeneralFormsContainer formsContainer, DostawcaDrukow dostawcaDrukow,
      string trescStopki, FormatDruku formatDruku, string authorCreatorSubjectEtc,
      ExportType exportType, bool generateAdditionalInfo, IEnumerable<DocumentSignatures> documentsSignatures, PdfConverter pdfConverter)
    {
      this.textsProvider = textsProvider;
      this.formsContainer = formsContainer;
      this.dostawcaDrukow = dostawcaDrukow;
      this.trescStopki = trescStopki;
      this.formatDruku = formatDruku;
      this.generateAdditionalInfo = generateAdditionalInfo;
      this.documentsSignatures = documentsSignatures;
      this.pdfConverter = pdfConverter;
      metadane.SetAuthor(authorCreatorSubjectEtc);
      metadane.SetCreatorSubject(authorCreatorSubjectEtc);
    }

    public event EventHandler<EksportStatusChangeEventArgs> EksportStatusChangeEvent;

    public bool EksportTrwa { get; private set; }

    public void Wstrzymaj()
    {
      wznowienie.Reset();
    }

    public void Wznow()
    {
      wznowienie.Set();
    }

    public void Export(string destinationPath)
    {
      if (EksportTrwa)
      {
        Zglos(textsProvider.EksportTrwaPoczekajNaZakonczenie, false, false);
        return;
      }
      if (string.IsNullOrWhiteSpace(destinationPath))
      {
        Zglos(textsProvider.SciezkaDocelowaNieMozeBycPusta, true, false);
        return;
      }
      if (formatDruku != FormatDruku.PDF)
      {
        Zglos(textsProvider.NiezdefiniowanyRodzajEksportu(formatDruku.ToString()), true, false);
        return;
      }

      EksportTrwa = true;
      string plikXps = string.Empty;
      List<AdditionalPdfInfo> plikiDodatkowe = new List<AdditionalPdfInfo>();
      // The message of the step under way: the one reported when the step stops the export; cleared once the file
      // is written.
      string blad = null;
      try
      {
        Zglos(textsProvider.TrwaEksport(formatDruku.ToString()), false, false);
        blad = textsProvider.NieUdaloSiePrzygotowacDoEksportu;
        plikXps = StronyDoXps();
        if (plikXps != null)
        {
          blad = textsProvider.NieUdaloSieUtworzycTymczasowegoPlikuXps;
        }

        if (!string.IsNullOrEmpty(plikXps))
        {
          wznowienie.WaitOne();
          blad = textsProvider.NieUdaloSiePrzygotowacTymczasowychPlikowPdf;
          if (generateAdditionalInfo)
          {
            plikiDodatkowe.AddRange(new AdditionalInformationPdfGeneratorsFactory()
              .GetGenerator(dostawcaDrukow.CanOperateOnFinancialStatement(), pdfConverter)
              .GeneratePdfFilesForAdditionalInformation(dostawcaDrukow, trescStopki, string.IsNullOrEmpty(trescStopki)));
          }
          string podpisy = PodpisyGeneruj();
          if (podpisy != null)
          {
            plikiDodatkowe.Add(new AdditionalPdfInfo(podpisy, true));
          }

          wznowienie.WaitOne();
          blad = textsProvider.BladOgolny;
          pdfConverter.Convert(plikXps, destinationPath, new Nordazo.PdfConverter.DocumentInfo
          {
            Author = metadane.GetAuthor(),
            Subject = metadane.GetCreatorSubject(),
            Title = Path.GetFileNameWithoutExtension(destinationPath)
          }, plikiDodatkowe.Select(x => x.FilePath));
          blad = null;
        }
      }
      catch (Exception ex)
      {
        blad = blad + Environment.NewLine + ex.Message;
      }
      finally
      {
        UsunPlik(plikXps);
        foreach (AdditionalPdfInfo plik in plikiDodatkowe.Where(x => x.ShouldBeRemoved))
        {
          UsunPlik(plik.FilePath);
        }
        EksportTrwa = false;
      }

      Zglos(blad ?? textsProvider.EksportZostalZakonczony, true, blad == null);
    }

    /// <summary>
    /// The pages of the package's forms as printing builds them, fitted to an A4 sheet, written to a temporary XPS
    /// file: its path, empty when it could not be written, null when no form has a page. The WPF pages are built
    /// here alone, so that the export's other steps run where WPF does not.
    /// </summary>
    private string StronyDoXps()
    {
      // A4 in device-independent units (1/96 inch); an export prints on the whole sheet.
      PrintSettings arkuszA4 = new PrintSettings
      {
        ImageableAreaOrigin = new System.Windows.Point(0, 0),
        ImageableAreaSize = new Size(793.7, 1122.5),
        PageOrientation = PageOrientation.Portrait
      };
      FixedDocument dokument = new Drukowanie(arkuszA4, trescStopki, false).DokumentGeneruj(WydrukHelper.GetListOfFormsToPrint(formsContainer, dostawcaDrukow, false));
      WydrukHelper.DopasujWydruk(dokument, arkuszA4, true);
      if (dokument.Pages.Count == 0)
      {
        return null;
      }

      wznowienie.WaitOne();
      return pdfConverter.FixedDocumentToXpsFile(dokument);
    }

    /// <summary>
    /// A temporary PDF listing, for each signed document, its signatures (signer, issuer, time); null without any.
    /// </summary>
    private string PodpisyGeneruj()
    {
      List<DocumentSignatures> podpisane = (documentsSignatures ?? Enumerable.Empty<DocumentSignatures>())
        .Where(x => x?.Signatures != null && x.Signatures.Any()).ToList();
      if (!podpisane.Any())
      {
        return null;
      }

      string sciezka = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Ustawienia.PlikPdfRozszerzenie);
      using (Document dokument = new Document())
      {
        Page strona = dokument.Pages.Add();
        foreach (DocumentSignatures dokumentPodpisany in podpisane)
        {
          strona.Paragraphs.Add(new TextFragment(dokumentPodpisany.DocumentKind == DocumentKind.Finstat ? PodpisySprawozdania : PodpisyDeklaracji)
          {
            TextState = { FontSize = 14 },
            Margin = new MarginInfo(0, 0, 0, 10)
          });
          foreach (XmlSignatureProperties podpis in dokumentPodpisany.Signatures)
          {
            strona.Paragraphs.Add(new TextFragment(string.Join(", ", new[] { podpis.SubjectName, podpis.IssuerName, podpis.SigningTime?.ToString("yyyy-MM-dd HH:mm:ss") }
              .Where(x => !string.IsNullOrEmpty(x)))));
          }
        }
        dokument.Save(sciezka);
      }
      return sciezka;
    }

    private static void UsunPlik(string sciezka)
    {
      try
      {
        if (!string.IsNullOrEmpty(sciezka) && File.Exists(sciezka))
        {
          File.Delete(sciezka);
        }
      }
      catch (IOException)
      {
      }
    }

    private void Zglos(string komunikat, bool eksportZakonczony, bool sukces)
    {
      EksportStatusChangeEvent?.Invoke(this, new EksportStatusChangeEventArgs(komunikat, eksportZakonczony, sukces));
    }
  }
}
