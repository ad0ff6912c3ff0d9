/*
 * Object name kinds, implicitly numbered 0 to 3.
 */
namespace DrukProject.Enums {
  public enum RodzajNazwyObiektu {
    deklaracja,
    identyfikator,
    element,
    kolekcjaXmlChoice
  }
}
