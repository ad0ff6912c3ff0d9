using System;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    /// <summary>
    /// Helper interfejs dla obiektów UPO: UPO, UPO7, UPOZ.
    /// </summary>
    public interface IEdeklaracjeUpo
    {
        /// <summary>
        /// Właściwość pobierająca/ustawiająca nazwę podmiotu przyjmującego.
        /// </summary>
        string NazwaPodmiotuPrzyjmujacego { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca nr referencyjny.
        /// </summary>
        string NumerReferencyjny { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca skrot dokumentu.
        /// </summary>
        string SkrotDokumentu { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca skrót złożonej struktury.
        /// </summary>
        string SkrotZlozonejStruktury { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca nazwę struktury logicznej.
        /// </summary>
        string NazwaStrukturyLogicznej { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca tekst dotyczacy daty wpłynięcia.
        /// </summary>
        string DataWplynieciaTekst { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca stempel czasu.
        /// </summary>
        string StempelCzasu { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca NIP_1.
        /// </summary>
        string NIP1 { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca PESEL_1.
        /// </summary>
        string PESEL1 { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca numer identyfikacyjny.
        /// </summary>
        string NumerIdentyfikacyjny { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca NIP_2.
        /// </summary>
        string NIP2 { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca PESEL_2.
        /// </summary>
        string PESEL2 { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca kod US.
        /// </summary>
        string KodUrzedu { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca kod formularza.
        /// </summary>
        string KodFormularza { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca iwnformację o tym, czy przyjęto dokument.
        /// </summary>
        bool Przyjeto { get; set; }

        /// <summary>
        /// Właściwość tekstową pobierająca/ustawiająca datę wygenerowania dokumentu.
        /// </summary>
        string DataWygenerowaniaDokumentuTekst { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca nazwę urzędu skarbowego.
        /// </summary>
        string NazwaUrzeduSkarbowego { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca komunikaty o błędach.
        /// </summary>
        string[] Blad { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca rok okresu CD.
        /// </summary>
        string RokCD { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca miesiąc okresu CD w roku.
        /// </summary>
        string MiesiacCD { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca rok okresu CE.
        /// </summary>
        string RokCE { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca miesiąc okresu CE w roku.
        /// </summary>
        string MiesiacCE { get; set; }

        /// <summary>
        /// Quarter of the CD period, alongside the year and month fields.
        /// </summary>
        string KwartalCD { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca numer wersji schemy.
        /// </summary>
        string wersjaSchemy { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca datę wpłynięcia.
        /// </summary>
        DateTime DataWplyniecia { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca cel złożenia (DPiS).
        /// </summary>
        SByte CelZlozenia { get; set; }

        /// <summary>
        /// Właściwość pobierająca/ustawiająca dowolnie ukształtowany okres (DPiS).
        /// </summary>
        string OkresInny { get; set; }
    }
}
