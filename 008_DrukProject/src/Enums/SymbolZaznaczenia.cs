/*
 * Allowed check-mark symbols, numbered explicitly 0 to 5, each with a Polish Description label;
 * NIEDOTYCZY is 0 and so is the default value.
 */
using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  /// Symbole dopuszczalnych znaków, aka CheckMarks
  /// </summary>
  public enum SymbolZaznaczenia {
    [Description("nie dotyczy")]
    NIEDOTYCZY = 0,
    [Description("krzyżyk")]
    KRZYZYK = 1,
    [Description("skreślenie")]
    SKRESLENIE = 2,
    [Description("owal")]
    OWAL = 3,
    [Description("plus")]
    PLUS = 4,
    [Description("podkreślenie")]
    PODKRESLENIE = 5
  }
}
