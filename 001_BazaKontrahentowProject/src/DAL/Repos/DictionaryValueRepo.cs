using BazaKontrahentowProject.Entities;
using NHibernate.Linq;
using System.Linq;

namespace BazaKontrahentowProject.DAL.Repos
{
    /// <summary>
    /// Repozytorium do zarządzania wartościami słowników.
    /// </summary>
    public class DictionaryValueRepo : DataBaseRepoBase
    {
        /// <summary>
        /// Inicjalizuje obiekt.
        /// </summary>
        /// <param name="session">Sesja do bazy danych.</param>
        public DictionaryValueRepo(NHibernate.ISession session) : base(session) { }

        /// <summary>
        /// Zwraca wartość słownika na podstawie klucza.
        /// </summary>
        /// <param name="dictionaryId">Id słownika.</param>
        /// <param name="keyToFind">Klucz wartości słownika.</param>
        /// <returns><see cref="DictionaryValue"/> lub <c>null</c> - jeżeli nie znaleziono wartości słownika.</returns>
        public DictionaryValue GetDictionaryValueByKey(int dictionaryId, string keyToFind)
        {
            try
            {
                // Any exception, including more than one match for SingleOrDefault, is swallowed
                // and turns into null.
                return Session.Query<DictionaryValue>().Where(slownikWartosc => slownikWartosc.Slownik.Id == dictionaryId && slownikWartosc.Key == keyToFind).SingleOrDefault();
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Zwraca wartość słownika na podstawie wartości.
        /// </summary>
        /// <param name="dictionaryId">Id słownika.</param>
        /// <param name="valueToFind">Wartość wartości słownika.</param>
        /// <returns><see cref="DictionaryValue"/> lub <c>null</c> - jeżeli nie znaleziono wartości słownika.</returns>
        public DictionaryValue GetDictionaryValueByValue(int dictionaryId, string valueToFind)
        {
            // Both sides are upper-cased, so the search ignores letter case; a null value stays
            // null.
            valueToFind = valueToFind?.ToUpper();

            // With duplicates, the first match is returned instead of raising an error.
            return Session.Query<DictionaryValue>().Where(dictionaryValue => dictionaryValue.Slownik.Id == dictionaryId && dictionaryValue.Value.ToUpper() == valueToFind).FirstOrDefault();
        }
    }
}
