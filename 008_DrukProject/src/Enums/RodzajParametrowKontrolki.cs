/*
 * Control parameter kinds, with Brak as the default value 0.
 */
namespace DrukProject.Enums {
  public enum RodzajParametrowKontrolki {
    Brak,
    ParametryKontrolki,
    ParametryKontrolkiWzorcowe
  }
}
