/*
 * Holds a link row that pairs a JPK_PKPiR id with a PKPiR id. Both are stored as plain ints, not
 * object references, so reading a link loads neither side. Setters raise PropertyChanged only when
 * the value changes, using string literal names. ListAll reads every link row through the supplied
 * NHibernate session.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities
{
    public class PKPiRToJPK_PKPiR : INotifyPropertyChanged
    {
        #region Deklaracje pól
        private int id;
        private int jpkPKPiRId;
        private int pkpirId;
        #endregion

        public virtual event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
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
        /// <summary>
        /// Holds only the key value; nothing here checks that a JPK_PKPiR with this id exists.
        /// </summary>
        public virtual int JPK_PKPiR_id
        {
            get { return jpkPKPiRId; }
            set
            {
                if (jpkPKPiRId != value)
                {
                    jpkPKPiRId = value;
                    NotifyPropertyChanged(this, "JPK_PKPiR_id");
                }
            }
        }
        public virtual int PKPiR_id
        {
            get { return pkpirId; }
            set
            {
                if (pkpirId != value)
                {
                    pkpirId = value;
                    NotifyPropertyChanged(this, "PKPiR_id");
                }
            }
        }

        /// <summary>
        /// Returns all link rows without a filter; callers match them to either side by comparing
        /// the ids.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<PKPiRToJPK_PKPiR> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<PKPiRToJPK_PKPiR>().List();
        }

        public PKPiRToJPK_PKPiR()
        {

        }
    }
}
