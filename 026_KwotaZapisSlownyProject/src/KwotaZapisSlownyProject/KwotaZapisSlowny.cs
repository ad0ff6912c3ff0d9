/*
 * Converts a decimal amount into Polish words. GenerujElementy splits the amount into whole units
 * and hundredths. LiczbaSlownie spells each part by cutting its digits into groups of three, which
 * SetkiDzisiatkiJednosci spells one at a time. WalutaSlownie picks the grammatical form of the
 * currency name. Slownie and SlowniezWaluta join the resulting pieces into one string. The word
 * tables are filled once in the constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;

namespace KwotaZapisSlownyProject
{
  // ReSharper disable once UnusedMember.Global
  public class KwotaZapisSlowny
  {
    // Przechowujemy tablice setek, nastek, dziesiatek oraz jednosci
    private string[] setkiTeksty;
    private string[] nastkiTeksty;
    private string[] dziesiatkiTeksty;
    private string[] jednosciTeksty;
    /// <summary>
    /// Rows are powers of a thousand (the group index from LiczbaSlownie) and columns are the form
    /// code returned by SetkiDzisiatkiJednosci; row 0 and column 0 are empty, so the lowest group
    /// and all-zero groups add no word.
    /// </summary>
    private string[,] wielkosciTeksty;
    /// <summary>
    /// Keys PLN and .PLN select whole-unit or hundredth names, each array ordered by the index from
    /// DeklinacjaWalutyIndex.
    /// </summary>
    private Dictionary<string, string[]> walutyPelne;

    ///<summary>
    /// Odmiana nazw walut w zależności od liczby, na podstawie słownika walutyPelne
    /// </summary>
    private string WalutaSlownie(int liczba, bool czescCalkowita)
    {
      var wartosci = walutyPelne[czescCalkowita ? "PLN" : ".PLN"];
      return wartosci[DeklinacjaWalutyIndex(liczba)];
    }

    /// <summary>
    /// Example: 22 % 100 = 22 is not a teen and 22 % 10 = 2, so 22 gives 1 (złote); 12 gives 2
    /// (złotych); 0 also gives 2.
    /// </summary>
    private int DeklinacjaWalutyIndex(int liczba)
    {
      // 0 -> liczba == 1
      // 1 -> (liczba % 10) w zakresie 2..4, poza (liczba % 100) w zakresie 10..19
      // 2 -> pozostale
      if (liczba == 1)
        return 0;
      var liczba100 = liczba % 100;
      if (liczba100 >= 10 && liczba100 < 20)
        return 2;
      var liczba10 = liczba % 10;
      if (liczba10 >= 2 && liczba10 <= 4)
        return 1;
      return 2;
    }

    /// <summary>
    /// Appends the words for one three-digit group and returns the wielkosciTeksty column: 0 for an
    /// empty group, 1 for a lone one, 2 when the units digit is 2..4 outside the teens, otherwise
    /// 3. Example: digits 0,1,2 (twelve) take nastkiTeksty[2] and return 3, so a thousands group
    /// reads 'dwanaście tysięcy'.
    /// </summary>
    private int SetkiDzisiatkiJednosci(int liczbaSetek, int liczbaDziesiatek,
      int liczbaJednosci, ref string zapisSlowny)
    {
      var ret = 0;
      if (liczbaDziesiatek == 0
        && liczbaSetek == 0
        && liczbaJednosci == 0)
        return 0;
      // A group whose whole value is one gets 'jeden ' and form 1, so 1000 becomes 'jeden tysiąc'.
      if (liczbaDziesiatek == 0
        && liczbaSetek == 0
        && liczbaJednosci == 1)
      {
        zapisSlowny += jednosciTeksty[liczbaJednosci];
        return 1;
      }
      zapisSlowny += setkiTeksty[liczbaSetek];
      // A tens digit of one means a teen, which is spelled from nastkiTeksty by the units digit
      // alone.
      if (liczbaDziesiatek == 1)
        zapisSlowny += nastkiTeksty[liczbaJednosci];
      else
      {
        zapisSlowny += dziesiatkiTeksty[liczbaDziesiatek];
        zapisSlowny += jednosciTeksty[liczbaJednosci];
      }

      if (liczbaDziesiatek != 1
        && liczbaJednosci >= 2
        && liczbaJednosci <= 4
      )
        ret = 2;
      else
        ret = 3;
      return ret;
    }

    /// <summary>
    ///   Zapis słowny kwoty, część ułamkowa w postaci xx/100
    /// </summary>
    /// <param name="liczbaDoKonwersji">Liczba do konwersji do slownego zapisu</param>
    public string Slownie(decimal liczbaDoKonwersji)
    {
      var wynik = GenerujElementy(liczbaDoKonwersji);
      // Example: 1234.56 gives 'jeden tysiąc dwieście trzydzieści cztery 56/100'.
      return $"{wynik.GlownaCzescWaluty} {wynik.UlamkowaCzescWalutySkrot}";
    }

    public string SlowniezWaluta(decimal liczbaDoKonwersji)
    {
      var wynik = GenerujElementy(liczbaDoKonwersji);

      // Adds the whole-unit name, so 1234.56 gives '... cztery złote 56/100'.
      return $"{wynik.GlownaCzescWaluty} {wynik.NazwaWalutyGlownaCzesc} {wynik.UlamkowaCzescWalutySkrot}";
    }

    /// <param name="liczbaDoKonwersji">konwertowana liczba na zapis Slowny</param>
    private string LiczbaSlownie(int liczbaDoKonwersji)
    {
      var prefiksPrzedLiczba = string.Empty;
      // The sign is removed before the digits are split, so toStr holds digits only. Math.Abs
      // throws OverflowException for int.MinValue.
      if (liczbaDoKonwersji < 0)
      {
        liczbaDoKonwersji = Math.Abs(liczbaDoKonwersji);
        prefiksPrzedLiczba = "minus ";
      }

      // Wyjasnienie2: toStr - konwersja int-a na string
      var toStr = liczbaDoKonwersji.ToString();
      var TEMPi = 0;
      var DLUGOSC_LICZBY = 0;
      var TEMP_zapisSlowny = string.Empty;
      // Wyjasnienie3: digits - ciecie toStr-a i sprowadzenie do pojedynczych cyfr typu int
      var digits = new int[30];
      digits.Initialize();
      DLUGOSC_LICZBY = toStr.Length;
      for (var i = 0; i < DLUGOSC_LICZBY;)
      {
        // TEMPi przechowuje wartosc obecnej cyfry jako ASCII, po odjeciu '0' wartosc z zakresu 0-9
        TEMPi = toStr[i];
        TEMPi = TEMPi - '0';
        // odpowiedniemu polu [DLUGOSC_LICZBY - i - 1] w tablicy digitów przypisujemy TEMPi z zakresu 0-9
        if (TEMPi > 9)
          break;
        digits[DLUGOSC_LICZBY - i - 1] = TEMPi;
        i = i + 1;
      }
      // Wyjasnienie4: teksty - na podstawie "digits" sklejamy odpowiedni zapisSlowny
      if (DLUGOSC_LICZBY == 0 || DLUGOSC_LICZBY == 1 && liczbaDoKonwersji == 0)
        TEMP_zapisSlowny = TEMP_zapisSlowny + "zero ";
      else if (DLUGOSC_LICZBY == 1)
        TEMP_zapisSlowny = TEMP_zapisSlowny + jednosciTeksty[liczbaDoKonwersji];
      else
      {
        // Starts at the highest three-digit group; an int has at most ten digits, so i is at most
        // 3. Example 2345: i = 1 spells 'dwa tysiące', i = 0 spells 'trzysta czterdzieści pięć'.
        var i = (DLUGOSC_LICZBY - 1)/3;
        while (i >= 0)
        {
          var wielkosci = SetkiDzisiatkiJednosci(digits[i*3 + 2], digits[i*3 + 1], digits[i*3], ref TEMP_zapisSlowny);
          TEMP_zapisSlowny = TEMP_zapisSlowny + wielkosciTeksty[i, wielkosci];
          i = i - 1;
        }
      }
      // Every table word ends in a space, so the trailing one is removed here.
      TEMP_zapisSlowny = TEMP_zapisSlowny.Trim();
      return prefiksPrzedLiczba + TEMP_zapisSlowny;
    }
    public KwotaZapisSlownyElementy GenerujElementy(decimal liczbaDoKonwersji)
    {
      var item = new KwotaZapisSlownyElementy();
      var isMinus = liczbaDoKonwersji < 0;

      // The whole part is taken from the absolute value, so it truncates toward zero, and then
      // gets its sign back. The decimal-to-int cast throws OverflowException outside the int
      // range.
      var caleWaluty = (int) decimal.Floor(Math.Abs(liczbaDoKonwersji));
      if (isMinus)
        caleWaluty = -caleWaluty;
      // Hundredths are truncated, not rounded: 12.345 gives 0.345 * 100 = 34.5, which becomes 34.
      var ulamkiWaluty = (int) ((Math.Abs(liczbaDoKonwersji) - Math.Abs(caleWaluty))*100);
      // Between -1 and 0 the whole part is 0 and has lost its sign, so the minus is added here:
      // -0.50 gives 'minus zero'.
      item.GlownaCzescWaluty = (isMinus && caleWaluty == 0 && ulamkiWaluty > 0 ? "minus " : string.Empty) + LiczbaSlownie(caleWaluty);
      // The form comes from the absolute whole part, so -2 and 2 both give 'złote'.
      item.NazwaWalutyGlownaCzesc = WalutaSlownie(Math.Abs(caleWaluty), true);
      item.UlamkowaCzescWaluty = LiczbaSlownie(ulamkiWaluty);
      // The short fraction always has two digits, so 5 gives '05/100'.
      item.UlamkowaCzescWalutySkrot = ulamkiWaluty > 0 ? ulamkiWaluty.ToString("00") + "/100" : "00/100";
      item.NazwaWalutyGlownaCzescSkrot = "PLN";
      item.NazwaWalutyUlamkowaCzesc = WalutaSlownie(ulamkiWaluty, false);
      return item;
    }


    public KwotaZapisSlowny()
    {
      // Each digit table is indexed by the digit itself. Index 0 is empty so zero digits add
      // nothing.
      setkiTeksty = new[]
      {
        string.Empty,
        "sto ",
        "dwieście ",
        "trzysta ",
        "czterysta ",
        "pięćset ",
        "sześćset ",
        "siedemset ",
        "osiemset ",
        "dziewięćset "
      };
      nastkiTeksty = new[]
      {
        "dziesięć ",
        "jedenaście ",
        "dwanaście ",
        "trzynaście ",
        "czternaście ",
        "piętnaście ",
        "szesnaście ",
        "siedemnaście ",
        "osiemnaście ",
        "dziewiętnaście "
      };
      dziesiatkiTeksty = new[]
      {
        string.Empty,
        "dziesięć ",
        "dwadzieścia ",
        "trzydzieści ",
        "czterdzieści ",
        "pięćdziesiąt ",
        "sześćdziesiąt ",
        "siedemdziesiąt ",
        "osiemdziesiąt ",
        "dziewięćdziesiąt "
      };
      jednosciTeksty = new[]
      {
        string.Empty,
        "jeden ",
        "dwa ",
        "trzy ",
        "cztery ",
        "pięć ",
        "sześć ",
        "siedem ",
        "osiem ",
        "dziewięć "
      };

      wielkosciTeksty = new[,]
      {
        {string.Empty, string.Empty, string.Empty, string.Empty}, // 0 -> jednosci
        {string.Empty, "tysiąc ", "tysiące ", "tysięcy "}, // 1 -> tysiac
  {string.Empty, "milion ", "miliony ", "milionów "}, // 2-> milion
  {string.Empty, "miliard ", "miliardy ", "miliardów "}, // 3->miliard
        {string.Empty, "bilion ", "biliony ", "bilionów "}, // 4-> bilion
  {string.Empty, "biliard ", "biliardy ", "biliardów "}, // 5=>biliard
        {string.Empty, "trylion ", "tryliony ", "trylionów "}, // 6 -> trylion
  {string.Empty, "tryliard ", "tryliardy ", "tryliardów "}, // 7 -> tryliard
        {string.Empty, "kwadrylion ", "kwadryliony ", "kwadrylionów "}, // 8 -> kwadrylion
  {string.Empty, "kwadryliard ", "kwadryliardy ", "kwadryliardów "}
        // 9 -> kwadryliard
      };

      walutyPelne= new Dictionary<string, string[]>
      {
        {"PLN", new[] { "złoty", "złote", "złotych" } },
        {".PLN", new[] { "grosz", "grosze", "groszy" } }
      };
    }
  }
}
