/*
 * Persists application-wide settings as an NHibernate entity: two flags for the dictionary-value
 * conversion and its status, plus a database version string. A new instance takes the version of
 * the running assembly in its constructor. GetSettings reads only the first stored record through
 * the caller's session. Setters raise PropertyChanged only when a value changes.
 */
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities
{
    public class Settings : INotifyPropertyChanged, IAddRowGuid
    {
        private int id;
        private string rowGuid;
        private int convertedToNewDictionaryValuesV1;
        private int convertedToNewDictionaryValuesV1Status;
        private string databaseVersion;
        
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, MembersOf<Settings>.GetName(x => x.Id));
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
                    NotifyPropertyChanged(this, MembersOf<Settings>.GetName(x => x.RowGuid));
                }
            }
        }
        /// <summary>
        /// Flaga określająca czy uzupełniono/skonwertowano wszystkie kategorie wartości słowników
        /// </summary>
        public virtual int ConvertedToNewDictionaryValuesV1
        {
            get { return convertedToNewDictionaryValuesV1; }
            set
            {
                if (convertedToNewDictionaryValuesV1 != value)
                {
                    convertedToNewDictionaryValuesV1 = value;
                    NotifyPropertyChanged(this, MembersOf<Settings>.GetName(x => x.ConvertedToNewDictionaryValuesV1));
                }
            }
        }
        /// <summary>
        /// Companion to ConvertedToNewDictionaryValuesV1. Both are ints, and this class gives no
        /// meaning to any value other than the 0 set in the constructor.
        /// </summary>
        public virtual int ConvertedToNewDictionaryValuesV1Status
        {
            get { return convertedToNewDictionaryValuesV1Status; }
            set
            {
                if (convertedToNewDictionaryValuesV1Status != value)
                {
                    convertedToNewDictionaryValuesV1Status = value;
                    NotifyPropertyChanged(this, MembersOf<Settings>.GetName(x => x.ConvertedToNewDictionaryValuesV1Status));
                }
            }
        }

        public virtual string DatabaseVersion
        {
            get { return databaseVersion; }
            set
            {
                if (databaseVersion != value)
                {
                    databaseVersion = value;
                    NotifyPropertyChanged(this, MembersOf<Settings>.GetName(x => x.DatabaseVersion));
                }
            }
        }

        public Settings()
        {
            // Assigning 0 through the setters raises no event, because the fields already hold 0
            // and the setter's inequality check is false.
            ConvertedToNewDictionaryValuesV1 = 0;
            ConvertedToNewDictionaryValuesV1Status = 0;
            DatabaseVersion = GetType().Assembly.GetName().Version.ToString();
        }

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static Entities.Settings GetSettings(ISession session)
        {
            // FirstOrDefault without any ordering returns null when no settings row exists; if
            // several rows exist, the database decides which one comes back.
            return (from settings in session.Query<Entities.Settings>()
                    select settings).FirstOrDefault();
        }
    }
}
