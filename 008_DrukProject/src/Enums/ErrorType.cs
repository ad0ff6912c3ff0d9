/*
 * Severity of a reported problem: error (0) or warning (1).
 */
namespace DrukProject.Enums {
  public enum ErrorType {
    ERROR,
    WARNING
  }
}
