using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  /// Values are implicit from 0 in declaration order, so inserting a member would shift every later
  /// value.
  /// </summary>
  public enum TypWartosci {
    // warto zachowac kolnosc definicji typow zgodnie ze slownikiem
    [Description("void")]
    VOID,
    [Description("liczba")]
    DECIMAL,
    [Description("tekst")]
    STRING,
    [Description("wartość logiczna")]
    BOOL,
    [Description("int")]
    INT,
    [Description("data i czas")]
    DATACZAS,
    [Description("czas")]
    CZAS,
  }
}
