/*
 * File formats for external attachments. NONE is 0 and ANY is 1, and the twelve members from PDF
 * to RTF carry IsForFinancialStatementAdditionaInformation(true) and take values 2 to 13. TIFF
 * continues at 14 through PPTX at 19, XML is fixed at 21 so no member has 20, and the later
 * members count on from 22.
 */
using DrukProject.Atrybuty;

namespace DrukProject.ExternalAttachments.Enums {
  public enum AvailableFormats {
    NONE = 0,
    ANY = 1,
    [IsForFinancialStatementAdditionaInformation(true)]
    PDF,
    [IsForFinancialStatementAdditionaInformation(true)]
    CSV,
    [IsForFinancialStatementAdditionaInformation(true)]
    JPG,
    [IsForFinancialStatementAdditionaInformation(true)]
    PNG,
    [IsForFinancialStatementAdditionaInformation(true)]
    DOC,
    [IsForFinancialStatementAdditionaInformation(true)]
    DOCX,
    [IsForFinancialStatementAdditionaInformation(true)]
    XLS,
    [IsForFinancialStatementAdditionaInformation(true)]
    XLSX,
    [IsForFinancialStatementAdditionaInformation(true)]
    ODT,
    [IsForFinancialStatementAdditionaInformation(true)]
    ODS,
    [IsForFinancialStatementAdditionaInformation(true)]
    TXT,
    [IsForFinancialStatementAdditionaInformation(true)]
    RTF,
    TIFF,
    XADES,
    XPS,
    ODP,
    PPT,
    PPTX,
    XML = 21,
    GEOTIFF,
    SVG,
    WAV,
    MP3,
    AVI,
    MPG,
    MPEG,
    MP4,
    M4A,
    MPEG4,
    OGG,
    OGV,
    ZIP,
    TAR,
    GZ,
    GZIP,
    SevenZ,
    HTML,
    XHTML,
    CSS,
    XSD,
    GML,
    RNG,
    XSL,
    XSLT,
    TSL,
    DWG,
    DWF,
    DXF,
    DGN,
    JP2
  }
}
