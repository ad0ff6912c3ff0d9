using DrukProject.Kontrolki;

namespace DrukProject.Enums {
  ///
  /// Uwaga lista "'KontrolkaDefinicja'" jest wykorzystywana w xml-nagłówku DekBody dokumentów
  ///   stąd dla 'STANDARD' ciągi tekstowe puste "" powinny być używane (a nie np 0)
  ///   i przy odczytywaniu wczytywany sie string."Empty'.
  public enum KontrolkaDefinicja {
    STANDARD = 0,// to nie powinien byc juz stosowany, bo fizycznie nie istnieje w listbox'ie
    DATA_DZIEN = 1,
    DATA_MIESIAC = 4,
    DATA_ROK = 5,
    LICZBA = 2,
    NIP = 3,
    LINK = 6,
    KOMUNIKAT = 7,


    /// <summary>
    /// Definicja sumatora - TO_COVER_THINGS_WITH_WHITE
    /// </summary>
    TO_COVER_THINGS_WITH_WHITE = 8
  }
}
