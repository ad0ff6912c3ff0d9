/*
 * Holds an identifier, a display name and a version taken from a Druk, in a form that bindings can
 * watch. Each setter raises PropertyChanged only when the value really changes, and it gets the
 * property name from a lambda through MembersOf.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using ClassExtensionProject;
using BraneTorSharedEntities;

namespace DrukProject.Import
{
    public class DrukImport : INotifyPropertyChanged
    {
        #region Fields
        private Guid id;
        private string nazwa;
        private int wersja;
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties
        public Guid Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged(MembersOf<DrukImport>.GetName((o) => o.Id));
                }
            }
        }

        public string Nazwa
        {
            get { return nazwa; }
            set
            {
                // String.Compare counts two nulls as equal, so setting a null name over a null
                // name raises no event.
                if (String.Compare(nazwa, value) != 0)
                {
                    nazwa = value;
                    OnPropertyChanged(MembersOf<DrukImport>.GetName((o) => o.Nazwa));
                }
            }
        }

        public int Wersja
        {
            get { return wersja; }
            set
            {
                if (wersja != value)
                {
                    wersja = value;
                    OnPropertyChanged(MembersOf<DrukImport>.GetName((o) => o.Wersja));
                }
            }
        }
        #endregion

        #region Construction and destruction
        public DrukImport()
        {
        }

        public DrukImport(Druk druk)
        {
            // With a null druk, every field keeps its default value.
            if (druk != null)
            {
                Id = druk.Id;
                // The separator goes in only when both parts are non-empty: "AB" and "Form" give
                // "AB - Form", while an empty short name and "Form" give just "Form".
                Nazwa = String.Concat(
                    druk.NazwaSkrocona, !String.IsNullOrEmpty(druk.NazwaSkrocona) && !String.IsNullOrEmpty(druk.Nazwa) ? " - " : String.Empty, druk.Nazwa);
                Wersja = druk.Wersja;
            }
        }
        #endregion

        #region Private methods
        private void OnPropertyChanged(string property)
        {
            // The handler is copied first so that an unsubscribe between the null check and the
            // call cannot make the call fail.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler( this, new PropertyChangedEventArgs(property) );
            }
        }
        #endregion
    }
}
