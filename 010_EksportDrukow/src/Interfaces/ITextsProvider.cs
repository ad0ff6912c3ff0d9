namespace EksportDrukow.Interfaces
{
  /// <summary>
  /// The texts that an export shows, given by the program that starts it.
  /// </summary>
  public interface ITextsProvider
  {
    string EksportZostalZakonczony { get; }
    string NieUdaloSieUtworzycTymczasowegoPlikuXps { get; }
    string NiezdefiniowanyRodzajEksportu(string format);
    string TrwaEksport(string formatDruku);
    string EksportTrwaPoczekajNaZakonczenie { get; }
    string NieUdaloSiePrzygotowacTymczasowychPlikowPdf { get; }
    string NieUdaloSiePrzygotowacDoEksportu { get; }
    string BladOgolny { get; }
    string SciezkaDocelowaNieMozeBycPusta { get; }
  }
}
