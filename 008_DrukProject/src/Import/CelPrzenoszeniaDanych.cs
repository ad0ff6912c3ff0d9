/*
 * Data transfer purposes: IMPORT is 0 and PRZENOSZENIE_DANYCH is 1.
 */
namespace DrukProject.Import {
  public enum CelPrzenoszeniaDanych {
    IMPORT = 0,
    PRZENOSZENIE_DANYCH = 1
  }
}
