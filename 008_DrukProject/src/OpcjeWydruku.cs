using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ClassExtensionProject;

namespace DrukProject
{
    /// <summary>
    /// Klasa z danymi nt. generowanego wydruku
    /// </summary>
    [Serializable]
    public class OpcjeWydruku : INotifyPropertyChanged
    {
        private ObservableCollection<string> koloryDoUsuniecia;

        /// <summary>
        /// Lista używanych w generowanym dokumacie kolorów, które mają być ukryte na wydruku
        /// </summary>
        public ObservableCollection<string> KoloryDoUsuniecia
        {
            get
            {
                return koloryDoUsuniecia;
            }
            set
            {
                // Replacing the collection notifies only about the property itself; views bound to
                // items must rebind to the new instance.
                koloryDoUsuniecia = value;
                // Unlike CzyUsuwacZacienienia, this setter raises PropertyChanged even when the
                // same collection is assigned again, and it accepts null.
                OnPropertyChanged(ClassExtensionProject.MembersOf<OpcjeWydruku>.GetName(x => x.KoloryDoUsuniecia));
            }
        }

        private bool czyUsuwacZacienienia;

        /// <summary>
        /// Ustawienie informujące, czy zacieniania mają być usuwane
        /// </summary>
        public bool CzyUsuwacZacienienia
        {
            get
            {
                return czyUsuwacZacienienia;
            }
            set
            {
                if (czyUsuwacZacienienia == value) return;
                czyUsuwacZacienienia = value;
                OnPropertyChanged(ClassExtensionProject.MembersOf<OpcjeWydruku>.GetName(x => x.CzyUsuwacZacienienia));
            }
        }

        /// <summary>
        /// Konstruktor tworzący nową instancję klasy OpcjeWydruku
        /// </summary>
        public OpcjeWydruku()
        {
            // Runs before any handler can be attached, so no PropertyChanged is raised here; the
            // equality check in the setter also makes this a no-op when the field already holds
            // true.
            CzyUsuwacZacienienia = true;
            KoloryDoUsuniecia = new ObservableCollection<string>();
        }

        /// <summary>
        /// Zdarzenie wykorzystywane przy dostepie do properities z wykorzystaniem INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // With no subscribers the event field is null, so the check avoids a
            // NullReferenceException.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
