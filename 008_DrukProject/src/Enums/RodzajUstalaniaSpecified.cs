/*
 * Mode for setting Specified, either OR (0) or AND (1).
 */
namespace DrukProject.Enums {
  public enum RodzajUstalaniaSpecified {
    OR,
    AND
  }
}
