using NHibernate;
using System;

namespace BazaKontrahentowProject.DAL
{
    /// <summary>
    /// Podstawa repozytoriów: trzyma sesję bazy danych i zamyka ją razem z repozytorium.
    /// </summary>
    public abstract class DataBaseRepoBase : IDisposable
    {
        protected DataBaseRepoBase(ISession session)
        {
            Session = session;
        }

        /// <summary>
        /// Sesja do bazy danych.
        /// </summary>
        protected ISession Session { get; private set; }

        public void Dispose()
        {
            if (Session != null)
                Session.Dispose();
            Session = null;
        }
    }
}
