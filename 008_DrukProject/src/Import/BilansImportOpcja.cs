/*
 * Balance import options with explicit values 0 to 2.
 */
namespace DrukProject.Import {
  public enum BilansImportOpcja {
    BRAK = 0,
    IMPORT_WSZYSTKO = 1,
    IMPORT_DANE_POROWNAWCZE = 2
  }
}
