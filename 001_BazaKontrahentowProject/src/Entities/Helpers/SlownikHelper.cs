using System.Collections.Generic;
using System.Linq;
using BazaKontrahentowProject.Enums;
using NHibernate.Linq;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// The code lists kept in the dictionaries of the contractor database (a dictionary's Type is
    /// the name of its RodzajSlownika), read through the program's session.
    /// </summary>
    public static class SlownikHelper
    {
        public static List<DictionaryValue> GminyKolekcjaZeSlownika => KolekcjaZeSlownika(RodzajSlownika.TKodGminy);

        public static List<DictionaryValue> KrajeKolekcjaZeSlownika => KolekcjaZeSlownika(RodzajSlownika.TKodKraju);

        public static List<DictionaryValue> UrzedySkarboweKolekcjaZeSlownika => KolekcjaZeSlownika(RodzajSlownika.TKodUS);

        public static List<DictionaryValue> NaczelnicyUrzedowSkarbowychKolekcjaZeSlownika => KolekcjaZeSlownika(RodzajSlownika.TKodNaczUS);

        public static List<DictionaryValue> WojewodztwaKolekcjaZeSlownika => KolekcjaZeSlownika(RodzajSlownika.TKodWojewodztw);

        /// <summary>
        /// The communes of a voivodeship: those whose code starts with the voivodeship's code.
        /// </summary>
        public static List<DictionaryValue> GminyKolekcjaZeSlownikaFiltrWojewodztwa(string wojewodztwo)
        {
            return GminyKolekcjaZeSlownika.Where(x => x.Key != null && x.Key.StartsWith(wojewodztwo)).ToList();
        }

        /// <summary>
        /// Whether the dictionary of the given kind holds the code.
        /// </summary>
        public static bool DictionaryFindValue(RodzajSlownika rodzajSlownika, string kod)
        {
            return KolekcjaZeSlownika(rodzajSlownika).Any(x => x.Key == kod);
        }

        /// <summary>
        /// Whether the database holds a dictionary of the given kind.
        /// </summary>
        public static bool DictionaryExist(NHibernate.ISession session, RodzajSlownika rodzajSlownika)
        {
            string type = rodzajSlownika.ToString();
            return session.Query<Slownik>().Any(x => x.Type == type);
        }

        /// <summary>
        /// The values of the dictionary of the given kind; an empty list when there is none.
        /// </summary>
        public static List<DictionaryValue> KolekcjaZeSlownika(RodzajSlownika rodzajSlownika)
        {
            string type = rodzajSlownika.ToString();
            Slownik slownik = NHibernateSessionManager.Instance.GetSession().Query<Slownik>().FirstOrDefault(x => x.Type == type);
            return slownik?.Values?.ToList() ?? new List<DictionaryValue>();
        }
    }
}
