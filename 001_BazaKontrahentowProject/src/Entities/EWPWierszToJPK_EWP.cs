/*
 * Maps one link row that pairs a JPK_EWP_id with an EWPWiersz_id as plain integers, the row-level
 * counterpart of EWPToJPK_EWP, with change notification on each setter.
 */
using System.Collections.Generic;
using NHibernate.Linq;
using ClassExtensionProject;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Stores ids only, so reading the linked EWPWiersz or JPK_EWP needs a separate lookup; it has
    /// no RowGuid or Version and does not implement IAddRowGuid.
    /// </summary>
    public class EWPWierszToJPK_EWP : System.ComponentModel.INotifyPropertyChanged
    {
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always uses this as the sender, and raises nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private int id;
        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        private int jpkEWPId;
        public virtual int JPK_EWP_id
        {
            get { return jpkEWPId; }
            set
            {
                if (jpkEWPId != value)
                {
                    jpkEWPId = value;
                    NotifyPropertyChanged(this, "JPK_EWP_id");
                }
            }
        }

        private int ewpWierszId;
        public virtual int EWPWiersz_id
        {
            get { return ewpWierszId; }
            set
            {
                if (ewpWierszId != value)
                {
                    ewpWierszId = value;
                    NotifyPropertyChanged(this, "EWPWiersz_id");
                }
            }
        }

        /// <summary>
        /// Loads every link row into a list with no filter.
        /// </summary>
        public static IEnumerable<EWPWierszToJPK_EWP> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<EWPWierszToJPK_EWP>().List();
        }
    }
}
