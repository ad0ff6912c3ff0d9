using System.ComponentModel;

namespace DrukProject.Enums {
  /// <summary>
  /// Kind of multiple choices list selection (should user select multiple or one item).
  /// </summary>
  public enum MultipleChoicesListSelectionKind {
    [Description("Wielokrotny wybór")]
    SELECT_MULTIPLE,
    [Description("Pojedynczy wybór")]
    SELECT_ONE
  }
}
