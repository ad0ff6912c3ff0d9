/*
 * Two navigation directions, implicitly numbered 0 and 1.
 */
namespace DrukProject.Enums {
  public enum KierunekPrzechodzenia {
    DO_PRZODU,
    DO_TYTLU
  }
}
