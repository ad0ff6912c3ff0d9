/*
 * Represents a dictionary as an NHibernate entity: its server-side id, name, type, header name,
 * version and a set of DictionaryValue entries. The scalar setters raise PropertyChanged only on a
 * change, while the Values setter replaces the whole set and always notifies. GetList loads all
 * dictionaries, and GetDictionary looks one up by its server id, both through a session the caller
 * supplies.
 */
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities
{
    //Klasa przedstawiające obiekt używany do obsługi słowników
    public class Slownik : INotifyPropertyChanged, IAddRowGuid
    {
        private int id;
        private string rowGuid;
        //id serwer-a z którego pochodzą pobrane słowniki
        private int idSerwis;
        private string name;
        private string type;
        private string headerName;
        private int version;
        //wartości słowników
        private ISet<DictionaryValue> values;
        
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.Id));
                }
            }
        }
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.RowGuid));
                }
            }
        }
        
        /// <summary>
        /// IdSerwis is separate from the local Id primary key; GetDictionary matches on this value,
        /// not on Id.
        /// </summary>
        public virtual int IdSerwis
        {
            get { return idSerwis; }
            set
            {
                if (idSerwis != value)
                {
                    idSerwis = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.IdSerwis));
                }
            }
        }
        
        public virtual string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.Name));
                }
            }
        }
        
        public virtual string Type
        {
            get { return type; }
            set
            {
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.Type));
                }
            }
        }
        
        public virtual string HeaderName
        {
            get { return headerName; }
            set
            {
                if (headerName != value)
                {
                    headerName = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.HeaderName));
                }
            }
        }
        
        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.Version));
                }
            }
        }
        
        /// <summary>
        /// No equality check here: every assignment notifies, even when the same set is assigned
        /// again. Adding or removing items inside the set raises nothing, since only a change of
        /// the reference is reported.
        /// </summary>
        public virtual ISet<DictionaryValue> Values
        {
            get { return values; }
            set
            {
                values = value; 
                NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.Values));
            }
        }
        
        public Slownik()
        {
            // Set through the property so that Values is never null on a new object. The
            // PropertyChanged raised here reaches nobody, because no handler can be attached
            // before the constructor finishes.
            Values = new HashSet<DictionaryValue>();
        }

        public static IEnumerable<Slownik> GetList(ISession session)
        {
            // Loads every dictionary row, unfiltered, into a list.
            return session.QueryOver<Slownik>().List();
        }

        //pobierz obiekt(encję) słownika z bazy danych
        public static Slownik GetDictionary(ISession session, int idDictionary)
        {
            // The idDictionary argument is compared with IdSerwis. The method returns null when no
            // dictionary with that server id is stored; with duplicates it returns the first row
            // the database yields, since no order is given.
            return (from slownik in session.Query<Slownik>()
                    where slownik.IdSerwis == idDictionary
                    select slownik).FirstOrDefault();
        }

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
