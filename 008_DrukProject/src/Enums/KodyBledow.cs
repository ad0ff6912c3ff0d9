/*
 * Error codes numbered explicitly from 1, so no member has value 0.
 */
namespace DrukProject.Enums {
  public enum KodyBledow {
    BLAD_FORMULY = 1,
    BLAD_ID = 2
  }
}
