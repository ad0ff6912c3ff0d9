/*
 * Maps a link row that joins a PKPiR row to a JPK_PKPiR record by their integer keys and has its
 * own Id. Each setter stores its value and raises PropertyChanged only when the value changes, and
 * ListAll loads all links through a session the caller supplies.
 */
using NHibernate;
using System.Collections.Generic;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities
{
    //klasa reprezentujaca encje w bazie
    public class PKPiRWierszToJPK_PKPIR : INotifyPropertyChanged
    {
        //pola zwykle
        #region PolaGetSet

        //Powiadomienie o zmianie pola
        public virtual event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        /// <summary>
        /// These are plain foreign-key integers, not object references. Setting them does not check
        /// that the referenced JPK_PKPiR or PKPiRWiersz exists, and both hold 0 until assigned.
        /// </summary>
        public virtual int JPK_PKPiR_id
        {
            get
            {
                return jpkPKPiRId;
            }
            set
            {
                if (jpkPKPiRId != value)
                {
                    jpkPKPiRId = value;
                    NotifyPropertyChanged(this, "JPK_PKPiR_id");
                }
            }
        }

        public virtual int PKPiRWiersz_id
        {
            get
            {
                return pkpirWierszId;
            }
            set
            {
                if (pkpirWierszId != value)
                {
                    pkpirWierszId = value;
                    NotifyPropertyChanged(this, "PKPiRWiersz_id");
                }
            }
        }
        
        #endregion

        #region Pola
        private int id;
        private int jpkPKPiRId;
        private int pkpirWierszId;
        #endregion

        //Metody klasy
        //-------------------------static--------------------------//
        
        //pobierz listę wszystkich powiązań wierszy pkpir z jpk z bazy
        public static IEnumerable<PKPiRWierszToJPK_PKPIR> ListAll(ISession session)
        {
            // Loads every link row, unfiltered, into memory; to find the links of one row or one
            // JPK record, the caller has to filter the result.
            return session.QueryOver<PKPiRWierszToJPK_PKPIR>().List();
        }
    }
}
