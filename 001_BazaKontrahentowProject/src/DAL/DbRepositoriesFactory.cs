using BazaKontrahentowProject.DAL.Repos;

namespace BazaKontrahentowProject.DAL
{
    /// <summary>
    /// Fabryka repozytoriów do <see cref="NHibernateSessionManager"/>.
    /// </summary>
    public class DbRepositoriesFactory
    {
        /// <summary>
        /// Zapewnia dostęp do sesji połączenia do bazy danych.
        /// </summary>
        private readonly NHibernateSessionManager sessionManager;

        /// <summary>
        /// Inicjalizuje obiekt.
        /// </summary>
        /// <param name="sessionManager">Zapewnia dostęp do sesji połączenia do bazy danych.</param>
        public DbRepositoriesFactory(NHibernateSessionManager sessionManager)
        {
            // Every repository made here gets a new session from this manager.
            this.sessionManager = sessionManager;
        }

        /// <summary>
        /// Zwraca repozytorium do wartości słowników.
        /// </summary>
        /// <returns><see cref="DictionaryValueRepo"/>.</returns>
        public DictionaryValueRepo GetDictionaryValueRepo() => new(this.sessionManager.GetSession());
    }
}
