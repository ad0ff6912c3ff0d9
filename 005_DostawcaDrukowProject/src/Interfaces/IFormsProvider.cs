using System;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Calculations.Interfaces;

namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Rozszerza podstawowy interfejs dostępu do formularzy o możliwość pobierania podrzędnych elementów dostarczenia formularza.
    /// </summary>
    public interface IFormsProvider : ICalculationsFormsProvider
    {
        /// <summary>
        /// Tells whether files extracted from the package are removed.
        /// </summary>
        bool RemoveExtractedFormsFiles { get; }

        /// <summary>
        /// Returns the open form with the given identifier.
        /// </summary>
        OtwartyDruk DrukPobierz(Guid identyfikatorDruku);
    }
}
