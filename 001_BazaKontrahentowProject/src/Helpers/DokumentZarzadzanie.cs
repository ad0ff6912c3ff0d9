using System;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Helpers
{
    /// <summary>
    /// Writes the e-declaration documents that the module changes back to the database.
    /// </summary>
    public static class DokumentZarzadzanie
    {
        /// <summary>
        /// Saves the changed document in its own session; false when the database refuses it. The saved row's version
        /// is given back to the document, so that the same object can be saved again.
        /// </summary>
        public static bool DokumentEdycja(Dokument dokument)
        {
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                using (var transaction = session.BeginTransaction())
                {
                    var zapisany = session.Merge(dokument);
                    transaction.Commit();
                    dokument.Version = zapisany.Version;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves a new document; its id, or 0 when the database refuses it.
        /// </summary>
        public static int DokumentNowy(Dokument dokument)
        {
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                using (var transaction = session.BeginTransaction())
                {
                    session.Save(dokument);
                    transaction.Commit();
                    return dokument.Id;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes the document from the database; false when the database refuses it.
        /// </summary>
        public static bool DokumentUsun(Dokument dokument)
        {
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(session.Merge(dokument));
                    transaction.Commit();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
