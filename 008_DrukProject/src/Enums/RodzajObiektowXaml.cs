/*
 * Two XAML object kinds, implicitly numbered 0 and 1.
 */
namespace DrukProject.Enums {
  public enum RodzajObiektowXaml {
    ObiektXaml,
    ObiektXamlWzorcowy
  }
}
