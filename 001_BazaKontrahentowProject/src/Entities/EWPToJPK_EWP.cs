/*
 * Maps one link row that pairs a JPK_EWP_id with an EWP_id as plain integers, with change
 * notification on each setter and a loader for all links.
 */
using System.Collections.Generic;
using NHibernate.Linq;
using ClassExtensionProject;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Holds only ids, not references to the EWP or JPK_EWP objects, and unlike those entities has
    /// no RowGuid or Version, so it does not implement IAddRowGuid.
    /// </summary>
    public class EWPToJPK_EWP : System.ComponentModel.INotifyPropertyChanged
    {
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises with this as sender whatever sender is passed, and only when a handler is
        /// attached.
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

        private int ewpId;
        public virtual int EWP_id
        {
            get { return ewpId; }
            set
            {
                if (ewpId != value)
                {
                    ewpId = value;
                    NotifyPropertyChanged(this, "EWP_id");
                }
            }
        }

        /// <summary>
        /// Loads every link row in one query, with no filter on either id.
        /// </summary>
        public static IEnumerable<EWPToJPK_EWP> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<EWPToJPK_EWP>().List();
        }
    }
}
