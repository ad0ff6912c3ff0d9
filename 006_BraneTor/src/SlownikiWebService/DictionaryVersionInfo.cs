/*
 * Holds a dictionary identifier and a version number as a SOAP-serializable type that notifies
 * listeners whenever either integer property is assigned.
 */
namespace BraneTor.SlownikiWebService
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [global::System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
	[SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
	public class DictionaryVersionInfo : INotifyPropertyChanged
    {
        private int dictionaryIdField;
        private int versionField;

        public int DictionaryId
        {
            get
            {
                return dictionaryIdField;
            }
            set
            {
                dictionaryIdField = value;
                // The notification fires on every assignment, even when the new value equals the
                // stored one, so listeners must tolerate repeated events.
                RaisePropertyChanged((string)Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(36696));
            }
        }

        public int Version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
                RaisePropertyChanged((string)Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(36724));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means that a handler removed
            // on another thread between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
