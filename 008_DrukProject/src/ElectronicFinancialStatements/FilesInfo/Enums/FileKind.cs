/*
 * File kinds numbered 0 to 7: statement and metric XML, plain and encrypted zips, init and finish
 * request XML, and UPO XML.
 */
namespace DrukProject.ElectronicFinancialStatements.FilesInfo.Enums {
  public enum FileKind {
    NONE = 0,
    FINANCIAL_STATEMENT_XML_FILE = 1,
    FILE_METRIC_XML_FILE = 2,
    ZIP_FILE_WITH_STATEMENT_AND_METRIC = 3,
    ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC = 4,
    INIT_REQUEST_XML_FILE = 5,
    FINISH_REQUEST_XML_FILE = 6,
    UPO_XML_FILE = 7,
  }
}
