/*
 * Holds one import entry (an identifier, a source DrukImport and a formula string) and raises
 * PropertyChanged when these change. Each setter builds an expression tree over its own getter and
 * passes it to MembersOf<ImportInfo>.GetName to get the property name it reports.
 */
using ClassExtensionProject;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DrukProject.Import
{
    public class ImportInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the handler is null and nothing is raised.
        /// </summary>
        private void FirePropertyChanged(object sender, string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ImportInfo()
        {
            // A new entry gets a fresh GUID string as Id, and Formula starts empty rather than
            // null. No handler can be attached yet, so these assignments raise nothing.
            this.Id = Guid.NewGuid().ToString();
            this.Formula = string.Empty;
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                var p = Expression.Parameter(typeof(ImportInfo), "t1");
                string name = MembersOf<ImportInfo>.GetName(Expression.Lambda<Func<ImportInfo, string>>(Expression.Property(p, typeof(ImportInfo).GetMethod("get_Id", new Type[] { })), p));
                // string.Compare returns 0 for equal text, and also when both are null, so
                // assigning the current value returns before the event is raised.
                if (string.Compare(_id, value) != 0)
                    _id = value;
                else
                    return;
                FirePropertyChanged(this, name);
            }
        }

        private DrukImport _drukZrodlo;
        public DrukImport DrukZrodlo
        {
            get { return _drukZrodlo; }
            set
            {
                // There is no equality check here, so every assignment raises the event, even one
                // that passes the object already held.
                _drukZrodlo = value;
                var p0 = Expression.Parameter(typeof(ImportInfo), "t1");
                string name0 = MembersOf<ImportInfo>.GetName(Expression.Lambda<Func<ImportInfo, DrukImport>>(Expression.Property(p0, typeof(ImportInfo).GetMethod("get_DrukZrodlo", new Type[] { })), p0));
                FirePropertyChanged(this, name0);
            }
        }

        private string _formula;
        public string Formula
        {
            get { return _formula; }
            set
            {
                if (string.Compare(_formula, value) != 0)
                    _formula = value;
                else
                    return;
                var p = Expression.Parameter(typeof(ImportInfo), "t1");
                string name = MembersOf<ImportInfo>.GetName(Expression.Lambda<Func<ImportInfo, string>>(Expression.Property(p, typeof(ImportInfo).GetMethod("get_Formula", new Type[] { })), p));
                FirePropertyChanged(this, name);
            }
        }
    }
}
