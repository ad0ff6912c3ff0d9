using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  /// Definiuje format wyświetlania wyniku (miejscPoPrzecinku sumatora)
  /// </summary>
  public enum SumatorRodzajeMiejscPoPrzecinku {
    [Description(" ")]
    BRAK_DANYCH,
    [Description("Tak jak w kontrolce")]
    TAK_JAK_W_KONTROLCE
  }
}
