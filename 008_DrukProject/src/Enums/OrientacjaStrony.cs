/*
 * Two page orientation values, Pionowa as 0 and Pozioma as 1.
 */
namespace DrukProject.Enums {
  public enum OrientacjaStrony {
    Pionowa,
    Pozioma
  }
}
