using BazaKontrahentowProject.Enums;
using DrukProject;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    /// <summary>
    /// Sink for context validation results, keyed by the Druk control identifier.
    /// </summary>
    public interface IContextValidationLogger
    {
        /// <summary>
        /// Zapisuje błąd w logu walidacji.
        /// </summary>
        /// <param name="controld">Identyfikator kontrolki Druk.</param>
        /// <param name="errorDescription">Treść błędu.</param>
        void Blad(string controld, string errorDescription);

        /// <summary>
        /// Checks the VAT status of the subject named by subjectNameId and logs against controlId.
        /// </summary>
        void SprawdzStatusVat(string controlId, string subjectNameId);

        /// <summary>
        /// Zapisuje uwagę w logu walidacji.
        /// </summary>
        /// <param name="controld">Identyfikator kontrolki Druk.</param>
        /// <param name="warningDescription">Treść uwagi.</param>
        void Uwaga(string controld, string warningDescription);
    }
}
