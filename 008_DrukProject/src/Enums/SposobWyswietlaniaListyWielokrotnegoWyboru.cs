using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  ///  Sposób wyświetlania danych dla multi-list w komponencie SUMATOR.
  /// </summary>
  public enum SposobWyswietlaniaListyWielokrotnegoWyboru {
    /// <summary>
    /// Code - Wyświetla wybrane ItemSource.Code, oddzielnie przecinkami.
    /// </summary>
    [Description("Kod")]
    KOD,
    /// <summary>
    /// Value - Wyświetla wybrane ItemSource.Value, oddzielnie przecinkami.
    /// </summary>
    [Description("Wartość")]
    WARTOSC,
    [Description("Indeks i wartość")]
    INDEKS_WARTOSC
  }
}
