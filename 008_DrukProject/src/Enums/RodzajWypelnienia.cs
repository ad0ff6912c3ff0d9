/*
 * Fill kinds, implicitly numbered 0 to 2, with Brak first.
 */
namespace DrukProject.Enums {
  public enum RodzajWypelnienia {
    Brak,
    Linia,
    Krzyżyk
  }
}
