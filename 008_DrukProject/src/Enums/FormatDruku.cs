/*
 * Form format kinds, implicitly numbered 0 through 3, with BRAK_DANYCH as 0.
 */
namespace DrukProject.Enums {
  public enum FormatDruku {
    BRAK_DANYCH,
    NORDAZO,
    PDF,
    XML
  }
}
