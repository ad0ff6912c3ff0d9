using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  /// Sposób wyświetlania sumy po przeliczeniu przez sumator.
  /// </summary>
  public enum SposobWyswietlaniaSumatora {
    [Description("Brak")]
    BRAK_DANYCH,
    [Description("Pokaż")]
    POKAZ,
    [Description("Zablokuj")]
    ZABLOKUJ
  }
}
