/*
 * Represents one selectable choice with identifier, code, value and group strings, and notifies
 * PropertyChanged listeners when its selection flag changes so bound views can follow it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text;

namespace DrukProject.Kontrolki
{
    public class MyItemMultipleChoice : MarshalByRefObject, INotifyPropertyChanged
    {
        public string Id { get; set; }
        public string Kod { get; set; }
        public string Wartosc { get; set; }
        public string Grupa { get; set; }
        [XmlIgnore]
        private bool isSelected = false;
        [XmlIgnore]
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Returning early on an unchanged value keeps redundant assignments from notifying
                // listeners.
                if (isSelected == value) return;
                isSelected = value;
                FirePropertyChanged(this, "IsSelected");
            }
        }
        public override string ToString()
        {
            var sb = new StringBuilder(Kod);
            // Example: Kod "A" and Wartosc "B" give "A-B"; if only one is non-empty it appears
            // alone, and both empty give an empty string.
            if (String.IsNullOrEmpty(Kod) == false && String.IsNullOrEmpty(Wartosc) == false)
                sb.Append("-");
            if (String.IsNullOrEmpty(Wartosc) == false)
                sb.Append(Wartosc);
            return sb.ToString();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(Object sender, string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate.
            PropertyChangedEventHandler handlers = PropertyChanged;
            if (handlers != null)
                handlers(sender, new PropertyChangedEventArgs(propertyName));

        }
    }
}
