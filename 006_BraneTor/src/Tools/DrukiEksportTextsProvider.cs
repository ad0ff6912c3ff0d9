/*
 * Adapts the application's print-export texts to the ITextsProvider interface used by the export
 * library. Most members forward resource strings from Teksty.EksportDrukow and
 * Teksty.EksportDrukowBledy. Three of the messages are written inline.
 */
namespace BraneTor.Tools;

using System;
using EksportDrukow.Interfaces;

public class DrukiEksportTextsProvider : ITextsProvider
{
    #region ITextsProvider interface implementation

    public string EksportZostalZakonczony => Teksty.EksportDrukow.Eksport_Zostal_Zakonczony;

    public string NieUdaloSieUtworzycTymczasowegoPlikuXps => Teksty.EksportDrukowBledy.Nie_udalo_się_utworzyć_tymczasowego_pliku_XPS;

    /// <summary>
    /// The format name is placed into the resource pattern with string.Format, so the resource text
    /// needs a {0} slot.
    /// </summary>
    public string NiezdefiniowanyRodzajEksportu(string format) => string.Format(Teksty.EksportDrukowBledy.Niezdefiniowany_rodzaj_eksportu, format);

    /// <summary>
    /// The formatDruku value fills the {0} slot of the "export in progress" resource pattern.
    /// </summary>
    public string TrwaEksport(string formatDruku) => string.Format(Teksty.EksportDrukow.Trwa_eksport_wydruków_do_formatu, formatDruku);

    /// <summary>
    /// The Environment.NewLine splits this notice across two lines, with the request to wait on the
    /// second.
    /// </summary>
    public string EksportTrwaPoczekajNaZakonczenie => $"eksport trwa{Environment.NewLine}proszę poczekać na zakończenie";
    public string NieUdaloSiePrzygotowacTymczasowychPlikowPdf => "nie udało się przygotować tymczasowych plików PDF";
    public string NieUdaloSiePrzygotowacDoEksportu => "nie udało się przygotować do eksportu";

    public string BladOgolny => Teksty.EksportDrukowBledy.Błąd_ogólny;

    public string SciezkaDocelowaNieMozeBycPusta => Teksty.EksportDrukowBledy.Ścieżka_docelowa_nie_może_być_pusta;

    #endregion
}
