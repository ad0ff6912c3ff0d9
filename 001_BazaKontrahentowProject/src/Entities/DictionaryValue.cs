/*
 * Keeps one key/value entry of a Slownik dictionary, with an extra description and a user-set
 * value, and raises PropertyChanged whenever a setter stores a new value. Entries are loaded
 * through the NHibernate session passed to the static queries, either one by key and dictionary id
 * or all at once. Equality and hashing rest on Key alone, so sets and lookups treat two entries
 * with the same key as the same, whatever dictionary they belong to.
 */
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using ClassExtensionProject;

namespace BazaKontrahentowProject.Entities
{
    public class DictionaryValue :System.ComponentModel.INotifyPropertyChanged, BazaKontrahentowProject.Interfaces.IAddRowGuid
    {
        /// <summary>
        /// Virtual, like every member here, so NHibernate can build lazy-loading proxies that
        /// override them.
        /// </summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private int id;
        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.Id));
                }
            }
        }

        private string rowGuid;
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.RowGuid));
                }
            }
        }

        private Slownik slownik;
        public virtual Slownik Slownik
        {
            get { return slownik; }
            set
            {
                // Unlike the other setters this one has no equality check, so assigning the same
                // Slownik again still raises PropertyChanged.
                slownik = value;
                NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.Slownik));
            }
        }

        private string key;
        public virtual string Key
        {
            get { return key; }
            set
            {
                if (key != value)
                {
                    key = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.Key));
                }
            }
        }

        private string dodatkowyOpis;
        public virtual string DodatkowyOpis
        {
            get { return dodatkowyOpis; }
            set
            {
                if (dodatkowyOpis != value)
                {
                    dodatkowyOpis = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.DodatkowyOpis));
                }
            }
        }

        private string value;
        public virtual string Value
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.Value));
                }
            }
        }

        private string userValue;
        public virtual string UserValue
        {
            get
            {
                return userValue;
            }
            set
            {
                if (userValue != value)
                {
                    userValue = value;
                    NotifyPropertyChanged(this, MembersOf<DictionaryValue>.GetName(x => x.UserValue));
                }
            }
        }

        /// <summary>
        /// Only Key is compared, with ordinal string equality, so entries with the same key in two
        /// different dictionaries are equal, and two entries with null keys are equal too; anything
        /// that is not a DictionaryValue, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DictionaryValue))
                return false;
            
            return ((DictionaryValue)obj).Key == this.Key;
        }

        public override int GetHashCode()
        {
            // Hashes on the same Key that Equals compares, so equal entries share a hash; a null
            // Key maps to 0, which fits null keys comparing equal.
            if (this.Key != null)
                return this.Key.GetHashCode();
            return 0;
        }

        /// <summary>
        /// Returns the first entry whose Key matches and whose Slownik has Id idDictionary, or null
        /// when none does; if several match, which one comes first is not fixed because the query
        /// has no ordering.
        /// </summary>
        public static DictionaryValue GetDictionaryValue(NHibernate.ISession session, string key, int idDictionary)
        {
            return (from slownikWartosc in session.Query<DictionaryValue>()
                   where slownikWartosc.Key == key && slownikWartosc.Slownik.Id == idDictionary
                   select slownikWartosc).FirstOrDefault();
        }

        /// <summary>
        /// Loads every DictionaryValue of every dictionary into a list in one unfiltered query.
        /// </summary>
        public static IEnumerable<DictionaryValue> GetDictionaryValues(NHibernate.ISession session)
        {
            return session.QueryOver<DictionaryValue>().List();
        }

        /// <summary>
        /// The sender argument is ignored and this is always the sender; nothing is raised when no
        /// handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
