namespace DrukProject.Enums {
  /// <summary>
  /// Modyfikacje wzorca choice dla np aktualnie nieobsługiwanych w DP elementów 
  /// (np. AdrWsp/ZakladPracy choice dla PIT-11 2019
  /// </summary>
  public enum RodzajModyfikatoraFiltruGrupy {
    DODAJ,
    USUN
  }
}
