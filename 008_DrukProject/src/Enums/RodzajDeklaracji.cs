/*
 * Declaration kinds: BRAK is 0, GLOWNY is 1 and ZALACZNIK is 2.
 */
namespace DrukProject.Enums {
  public enum RodzajDeklaracji  {
    BRAK = 0,
    GLOWNY,
    ZALACZNIK
  }
}
