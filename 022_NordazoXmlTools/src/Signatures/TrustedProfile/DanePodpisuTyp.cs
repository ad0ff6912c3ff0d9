using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;

namespace Nordazo.XmlTools.Signatures.TrustedProfile
{
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://crd.gov.pl/xml/schematy/ppzp/")]
    public class DanePodpisuTyp
    {
        private string idKontaUzytkownikaEpuapField;

        private string idPolitykiAutoryzacjiField;
        
        public string IdKontaUzytkownikaEpuap
        {
            get { return idKontaUzytkownikaEpuapField; }
            set { idKontaUzytkownikaEpuapField = value; }
        }
        
        [XmlElement(DataType = "positiveInteger")]
        public string IdPolitykiAutoryzacji
        {
            get { return idPolitykiAutoryzacjiField; }
            set { idPolitykiAutoryzacjiField = value; }
        }
    }
}
