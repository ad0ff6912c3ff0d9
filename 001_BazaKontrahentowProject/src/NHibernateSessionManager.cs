using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;

namespace BazaKontrahentowProject
{
    /// <summary>
    /// Jedna fabryka sesji bazy podmiotów na proces: plik SQLite albo baza na serwerze, według konfiguracji użytkownika.
    /// GetSession i OpenSession dają nową sesję, którą wołający zamyka.
    /// </summary>
    public sealed class NHibernateSessionManager
    {
        private static readonly NHibernateSessionManager instance = new NHibernateSessionManager();
        private readonly object syncRoot = new object();
        private ISessionFactory sessionFactory;
        private ISession lastSession;

        private NHibernateSessionManager()
        {
        }

        public static NHibernateSessionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Buduje fabrykę sesji, jeżeli jeszcze jej nie ma (baza serwerowa albo plik Ustawienia.PlikBazaKontrahenciPelnaSciezka).
        /// </summary>
        public void Initialize()
        {
            lock (syncRoot)
            {
                if (sessionFactory != null)
                    return;
                var konfiguracjaBazyDanych = KonfiguracjaUzytkownika.Instancja == null ? null : KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;
                if (konfiguracjaBazyDanych != null && konfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
                    sessionFactory = SessionHelper.CreateSessionFactoryServerDatabase(DatabaseHelper.ConnectionConfigurationGet(konfiguracjaBazyDanych));
                else
                {
                    // Plik bazy, którego jeszcze nie ma, fabryka tworzy; nowa baza dostaje wersję nowej bazy.
                    bool nowaBaza = !System.IO.File.Exists(WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka);
                    sessionFactory = SessionHelper.CreateFileSessionFactory(WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka);
                    if (nowaBaza)
                        SessionHelper.InitialSettingsSave(sessionFactory);
                }
            }
        }

        public ISession GetSession()
        {
            Initialize();
            lock (syncRoot)
            {
                lastSession = sessionFactory.OpenSession();
                return lastSession;
            }
        }

        public ISession OpenSession()
        {
            return GetSession();
        }

        /// <summary>
        /// Zamyka fabrykę sesji; następna sesja zbuduje ją od nowa (np. po zmianie bazy w konfiguracji).
        /// </summary>
        public void CloseSessionFactory()
        {
            lock (syncRoot)
            {
                if (sessionFactory != null)
                    sessionFactory.Close();
                sessionFactory = null;
                lastSession = null;
            }
        }

        /// <summary>
        /// Wycofuje transakcję otwartą w ostatniej wydanej sesji, jeżeli jeszcze trwa.
        /// </summary>
        public void RollbackTransaction()
        {
            lock (syncRoot)
            {
                var transaction = lastSession != null && lastSession.IsOpen ? lastSession.GetCurrentTransaction() : null;
                if (transaction != null && transaction.IsActive)
                    transaction.Rollback();
            }
        }
    }
}
