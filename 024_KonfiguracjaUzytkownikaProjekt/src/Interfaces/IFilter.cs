using System;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt.Interfaces
{
    /// <summary>
    /// Interfejs dla filtrów
    /// </summary>
    public interface IFilter
    {
        #region Properties

        /// <summary>
        /// Początkowa wartość
        /// </summary>
        DateTime? DateStart { get; set; }

        /// <summary>
        /// Końcowa wartość
        /// </summary>
        DateTime? DateEnd { get; set; }

        /// <summary>
        /// Czy data została zmieniona
        /// </summary>
        bool DateFilterWasChanged { get; set; }

        /// <summary>
        /// Określa czy filtrowanie po dacie jest włączone
        /// </summary>
        bool DataFiltrWlaczony { get; set; }

        /// <summary>
        /// Obecny rodzaj filtra
        /// </summary>
        DataRodzajFiltra DataRodzajFiltra { get; set; }

        /// <summary>
        /// Czy pokaząć filtr daty początkowej
        /// </summary>
        bool ShowStartDateFilter { get; set; }
        /// <summary>
        /// Czy pokazać filtr daty końcowej
        /// </summary>
        bool ShowEndDateFilter { get; set; }

        #endregion Properties
    }
}
