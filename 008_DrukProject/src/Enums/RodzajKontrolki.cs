/*
 * Control kinds named after WPF control classes, with Brak as value 0.
 */
namespace DrukProject.Enums {
  public enum RodzajKontrolki {
    Brak,
    Button,
    CheckBox,
    ComboBox,
    RadioButton,
    TextBox,
    ListBox,
    ContentControl
  }
}
