using System;
using System.ComponentModel;
using KonfiguracjaUzytkownikaProjekt.Enums;
using KonfiguracjaUzytkownikaProjekt.Interfaces;
using System.Xml.Serialization;
namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Bazowa klasa do filtrow, przez te obiekty filtrujemy listy zlozone z Obiektow
    /// </summary>
    public class BaseFilter:IFilter,INotifyPropertyChanged
    {
        private bool dataFiltrWlaczony;

        private DateTime? dateStart = null;

        private DateTime? dateEnd = null;

        private DataRodzajFiltra dataRodzajFiltra;

        /// <summary>
        /// Display-only state; its property is XmlIgnore, so it is never saved and is false again
        /// after loading.
        /// </summary>
        private bool showEndDateFilter = false;

        /// <summary>
        /// Display-only state; its property is XmlIgnore, so it is never saved and is false again
        /// after loading.
        /// </summary>
        private bool showStartDateFilter = false;
        /// <summary>
        /// Zdarzenie zmiany waloscia pol klasy
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Wywolanie zmiany wlasciwosci obiektu
        /// </summary>
        /// <param name="nazwaWlasciwosci"></param>
        public void NotifyPropertyChanged(String nazwaWlasciwosci)
        {
            // With no subscribers the event is null, and invoking it would throw
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        /// <summary>
        /// Parametr okreslajacy czy wlaczony jest filtr
        /// </summary>
        public bool DataFiltrWlaczony
        {
            get
            {
                return dataFiltrWlaczony;
            }

            set
            {
                // Notifying only on a real change keeps bound screens from refreshing when the
                // same value is written back.
                if (dataFiltrWlaczony != value)
                {
                    this.dataFiltrWlaczony = value;
                    // The string must match the property name exactly, or bindings listening for
                    // it will not update.
                    NotifyPropertyChanged("DataFiltrWlaczony");
                }
            }
        }
        /// <summary>
        /// Parametr okreslajacy początek okresu z którego w filtrze mają być wyświetlone dane
        /// </summary>
        public DateTime? DateStart {
            get { return dateStart; }
            set
            {
                // Unlike the other setters, this raises the notification on every assignment, even
                // when the value is unchanged.
                dateStart = value;
                NotifyPropertyChanged("DateStart");
            }
        }
        /// <summary>
        /// Parametr okreslajacy koniec okresu, do którego w filtrze mają być wyświetlone dane
        /// </summary>
        public DateTime? DateEnd {
            get { return dateEnd; }
            set
            {
                // Unlike the other setters, this raises the notification on every assignment, even
                // when the value is unchanged.
                dateEnd = value;
                NotifyPropertyChanged("DateEnd");

            }
        }
        /// <summary>
        /// Parametr określający rodzaj filtru
        /// </summary>
        public DataRodzajFiltra DataRodzajFiltra
        {
            get
            {
                return dataRodzajFiltra;
            }

            set
            {
                if (dataRodzajFiltra != value)
                {
                    dataRodzajFiltra = value;
                    NotifyPropertyChanged("DataRodzajFiltra");
                }
            }
        }

        /// <summary>
        /// Parametr informujący czy wybrana wartość dla filtru daty została zmieniona
        /// </summary>
        [XmlIgnore]
        public bool DateFilterWasChanged {get;set;}

        /// <summary>
        /// Parametr określający czy jest wyświetlany filtr w oknie &lt; Data Zakończenia &gt;
        /// </summary>
        [XmlIgnore]
        public bool ShowEndDateFilter
        {
            get { return this.showEndDateFilter; }
            set
            {
                if (showEndDateFilter != value)
                {
                    showEndDateFilter = value;
                    NotifyPropertyChanged("ShowEndDateFilter");
                }
            }
        }

        /// <summary>
        /// Parametr określający czy jest wyświetlany filtr w oknie &lt; Data Rozpoczęcia &gt;
        /// </summary>
        [XmlIgnore]
        public bool ShowStartDateFilter
        {
            get { return showStartDateFilter; }
            set
            {
                if (showStartDateFilter != value)
                {
                    showStartDateFilter = value;
                    NotifyPropertyChanged("ShowStartDateFilter");
                }
            }
        }
    }
}
