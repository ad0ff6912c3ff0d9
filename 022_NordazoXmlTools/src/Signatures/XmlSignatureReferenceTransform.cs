/*
 * Holds the algorithm of one reference transform and raises PropertyChanged, with this transform
 * as sender, only when Algorithm is set to a value that String.Compare finds different.
 * XmlSignatureReference subscribes to this event and forwards it upward.
 */
using System;
using System.ComponentModel;

namespace Nordazo.XmlTools.Signatures
{
    public class XmlSignatureReferenceTransform : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        string algorithm;
        public string Algorithm
        {
            get { return algorithm; }
            set
            {
                if (String.Compare(algorithm, value) != 0)
                {
                    algorithm = value;
                    NotifyPropertyChanged(this, "Algorithm");
                }
            }
        }

        private void NotifyPropertyChanged( Object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged( sender, new PropertyChangedEventArgs(propertyName));
        }



    }
}
