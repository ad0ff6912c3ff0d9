using System;
using WzoryDrukowUstawienia;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// E-declaration settings kept per user.
    /// </summary>
    public class UstawieniaEDeklaracje
    {
        public bool ShowAdditionalFiltersOnStart
        { get; set; }

        public double OstatniaSkalaPowiekszeniaEDeklaracje
        { get; set;}

        public DateTime DataAktualizacjiPlikowHtmlDaneAutoryzujace
        { get; set; }

        /// <summary>
        /// Określa ilość pobrań faktur w kontekście wysyłania ich do serwisu edeklaracji
        /// </summary>
        public int NumberOfTriesSendingToEDeclarations
        { get; set; }

        /// <summary>
        /// Id domyślnego filtra dla daty sporządzenia.
        /// Null jeżeli ustawienie nie zostało jeszcze uzupełnione częścią programu, która z niego korzysta
        /// Puste jeżeli dane ustawienia nie zostały zapisane w pliku konfiguracji
        /// </summary>
        public string CreationDateDefaultFilterId { get; set; }

        /// <summary>
        /// Określa domyślny filtr dla miesiąca sporządzenia. Wartość 0 lub mniej, oznacza wszystkie miesiące;
        /// </summary>
        public int CreationMonthDefaultFilter { get; set; }

        public string DeclarationsPath { get; set; }

        public bool DisableGettingUpoAfterSending { get; set; }

        /// <summary>
        /// Sets the defaults used when the file lacks this section. The additional filters are
        /// shown at start, and the date filter starts as the all-years filter.
        /// </summary>
        public UstawieniaEDeklaracje()
        {
            NumberOfTriesSendingToEDeclarations = WzoryDrukowUstawienia.Ustawienia.DefaultNumberOfTriesSendingToEDeclarations;
            DeclarationsPath = WzoryDrukowUstawienia.Ustawienia.KatalogMojeDokumenty;
            
            //Domyślnie filtr wszystkich lat
            CreationDateDefaultFilterId = Ustawienia.DeclarationsAllYearsFilter;
            ShowAdditionalFiltersOnStart = true;
        }

        /// <summary>
        /// Null or empty path gives an empty string. Otherwise every pair of backslashes becomes
        /// three, as in KonfiguracjaPlikPlaski, so "\\srv\d" becomes "\\\srv\d".
        /// </summary>
        public string GetDeclarationsPath()
        {
            if (!string.IsNullOrEmpty(this.DeclarationsPath))
            {

                return this.DeclarationsPath.Replace(@"\\", @"\\\");
            }

            return string.Empty;
        }
    }
}
