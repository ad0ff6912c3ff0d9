using BazaKontrahentowProject.Enums;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Zapis jednego kontaktu z osobą kontaktową (np. wysłanie druku e-mailem).
    /// </summary>
    public class KontaktHistoria
    {
        public virtual int Id { get; set; }
        public virtual Kontakt Kontakt { get; set; }
        public virtual DateTime Data { get; set; }
        public virtual RodzajKontaktu RodzajKontaktu { get; set; }
        public virtual string Tresc { get; set; } = string.Empty;

        public static IEnumerable<KontaktHistoria> Lista(ISession session)
        {
            return session.QueryOver<KontaktHistoria>().List();
        }

        /// <summary>
        /// Historia kontaktów wszystkich osób kontaktowych podmiotu, od najnowszej.
        /// </summary>
        public static IEnumerable<KontaktHistoria> ListaByKontrahent(int idKontrahent, ISession session)
        {
            return session.Query<KontaktHistoria>().Where(x => x.Kontakt.Kontrahent.Id == idKontrahent).OrderByDescending(x => x.Data).ToList();
        }
    }
}
