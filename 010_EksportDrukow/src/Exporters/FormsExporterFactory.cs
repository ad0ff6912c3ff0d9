/*
 * Builds a forms exporter by creating a new PdfConverter on each call and passing it, with every
 * argument unchanged, to FormsExporter.
 */
namespace EksportDrukow.Exporters
{
  using System.Collections.Generic;
  using DostawcaDrukowProject.Entities;
  using DrukProject.Enums;
  using DrukProject.Interfejsy;
  using EksportDrukow.Enums;
  using EksportDrukow.Interfaces;
  using EksportDrukow.Signatures;
  using Nordazo.PdfConverter;

  public static class FormsExporterFactory
  {

  public static IFormsExporter GetExporter(ITextsProvider textsProvider, IGeneralFormsContainer formsContainer, DostawcaDrukow dostawcaDrukow,
    string trescStopki, FormatDruku formatDruku, string authorCreatorSubjectEtc,
    ExportType exportType, bool generateAdditionalInfo, IEnumerable<DocumentSignatures> documentsSignatures)
  {
    // The converter's first argument comes from the GetBarCodeHeight extension applied to 840, and
    // because each call makes its own converter, two exporters never share one.
    PdfConverter pdfConverter = new PdfConverter(840.GetBarCodeHeight(), true);
    return new FormsExporter(textsProvider, formsContainer, dostawcaDrukow, trescStopki, formatDruku, authorCreatorSubjectEtc, exportType, generateAdditionalInfo, documentsSignatures, pdfConverter);
  }
  }

}
