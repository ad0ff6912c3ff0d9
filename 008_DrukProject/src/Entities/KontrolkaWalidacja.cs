/*
 * Keeps a set of values describing one control (id, name, text, page number, ordering number,
 * warning and VAT-status flags, an opened-document Guid, a subject name and a list of error
 * strings) and reports every change through INotifyPropertyChanged. Each setter compares the
 * incoming value with the stored one and, only when they differ, stores it and calls Loguj with
 * the property's name. Bledy is the exception: it notifies on every assignment and also whenever
 * the collection's own contents change. Bledy is also skipped by XmlSerializer.
 */
using System;
using System.ComponentModel;
using ClassExtensionProject;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace DrukProject.Entities
{
    public class KontrolkaWalidacja : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _IdKontrolka;
        public string IdKontrolka
        {
            get { return _IdKontrolka; }
            set
            {
                // String comparison here is by value, so assigning equal text raises no event; a
                // change between null and a string does raise one.
                if (_IdKontrolka != value)
                {
                    _IdKontrolka = value;
                    // The name is obtained from a lambda through MembersOf rather than typed as a
                    // literal.
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.IdKontrolka));
                }
            }
        }

        private bool _IsWarning;
        public bool IsWarning
        {
            get { return _IsWarning; }
            set
            {
                if (_IsWarning != value)
                {
                    _IsWarning = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.IsWarning));
                }
            }
        }

        private bool _IsCheckingVatStatus;
        public bool IsCheckingVatStatus
        {
            get { return _IsCheckingVatStatus; }
            set
            {
                if (_IsCheckingVatStatus != value)
                {
                    _IsCheckingVatStatus = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.IsCheckingVatStatus));
                }                
            }
        }

        private Guid _IdDrukOtwarty;
        public Guid IdDrukOtwarty
        {
            get { return _IdDrukOtwarty; }
            set
            {
                if (_IdDrukOtwarty != value)
                {
                    _IdDrukOtwarty = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.IdDrukOtwarty));
                }
            }
        }

        private string _NazwaKontrolki;
        public string NazwaKontrolki
        {
            get { return _NazwaKontrolki; }
            set
            {
                if (_NazwaKontrolki != value)
                {
                    _NazwaKontrolki = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.NazwaKontrolki));
                }
            }
        }

        private string _TextKontrolki;
        public string TextKontrolki
        {
            get { return _TextKontrolki; }
            set
            {
                if (_TextKontrolki != value)
                {
                    _TextKontrolki = value;
                    // Unlike most setters, this one passes a hand-written string, which must be
                    // kept equal to the property name or listeners will not match it.
                    Loguj("TextKontrolki");
                }                
            }
        }

        private int _NumerStrony;
        public int NumerStrony
        {
            get { return _NumerStrony; }
            set
            {
                if (_NumerStrony != value)
                {
                    _NumerStrony = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.NumerStrony));
                }
            }
        }

        private string _WrongVatStatusSubjectName;
        public string WrongVatStatusSubjectName
        {
            get { return _WrongVatStatusSubjectName; }
            set
            {
                if (_WrongVatStatusSubjectName != value)
                {
                    _WrongVatStatusSubjectName = value;
                    Loguj("WrongVatStatusSubjectName");
                }
            }
        }

        private int _KolejnoscPrzechodzenia;
        public int KolejnoscPrzechodzenia
        {
            get { return _KolejnoscPrzechodzenia; }
            set
            {
                if (_KolejnoscPrzechodzenia != value)
                {
                    _KolejnoscPrzechodzenia = value;
                    Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.KolejnoscPrzechodzenia));
                }
            }
        }

        private ObservableCollection<string> _Bledy;
        /// <summary>
        /// XmlSerializer skips this property, so error lists are not written out, and a freshly
        /// deserialized object leaves _Bledy null.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<string> Bledy
        {
            get { return _Bledy; }
            set
            {
                // Detaching from the old collection stops its later edits from raising events on
                // this object.
                if (_Bledy != null)
                {
                    _Bledy.CollectionChanged -= _Bledy_CollectionChanged;
                }
                // There is no equality guard here, so even reassigning the same instance or null
                // raises a change notice.
                _Bledy = value;
                Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.Bledy));

                if (_Bledy != null)
                {
                    // Removing before adding leaves exactly one subscription, even if the same
                    // instance is assigned again.
                    _Bledy.CollectionChanged -= _Bledy_CollectionChanged;
                    _Bledy.CollectionChanged += _Bledy_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Any add, remove, replace or reset inside the list is reported as a change of Bledy as a
        /// whole, so listeners re-read the entire list.
        /// </summary>
        private void _Bledy_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Loguj(MembersOf<KontrolkaWalidacja>.GetName(x => x.Bledy));
        }

        private void Loguj(string propertyname)
        {
            // The handler is copied to a local first, so a listener unsubscribing between the null
            // check and the call cannot make it null mid-call.
            var h = PropertyChanged;
            if (h != null)
            {
                h.Invoke(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
