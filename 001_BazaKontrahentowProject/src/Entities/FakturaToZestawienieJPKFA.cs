/*
 * Represents one link row that pairs a Faktura_id with a ZestawienieJPKFA_id. It stores both as
 * plain integers rather than object references, and raises PropertyChanged whenever Id or either
 * key actually changes. ListAll reads every such row through an NHibernate session.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace BazaKontrahentowProject.Entities
{
    public class FakturaToZestawienieJPKFA : INotifyPropertyChanged
    {
        private int id;
        public virtual int Id
        {
            get { return id; }
            set
            {
                 // The equality check means assigning the current value raises no event, for
                 // example setting Id to 5 when it is already 5.
                 if (id != value) { id = value; NotifyPropertyChanged(this, "Id"); }
            }
        }

        private int fakturaId;
        public virtual int Faktura_id
        {
            get { return fakturaId; }
            set
            {
                 if (fakturaId != value) { fakturaId = value; NotifyPropertyChanged(this, "Faktura_id"); }
            }
        }

        private int zestawienieJPKFAId;
        public virtual int ZestawienieJPKFA_id
        {
            get { return zestawienieJPKFAId; }
            set
            {
                if (zestawienieJPKFAId != value) { zestawienieJPKFAId = value; NotifyPropertyChanged(this, "ZestawienieJPKFA_id"); }
            }
        }

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// QueryOver with no restrictions loads the whole table in one round trip; an empty table
        /// yields an empty list, not null.
        /// </summary>
        public static IEnumerable<FakturaToZestawienieJPKFA> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<FakturaToZestawienieJPKFA>().List<FakturaToZestawienieJPKFA>();
        }
    }
}
