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
    [XmlRoot("PodpisZP", Namespace = "http://crd.gov.pl/xml/schematy/ppzp/", IsNullable = false)]
    public class PodpisZPTyp
    {
        private DaneZPTyp daneZPField;

        private DanePodpisuTyp danePodpisuField;
        
        public DaneZPTyp DaneZP
        {
            get { return daneZPField; }
            set { daneZPField = value; }
        }
        
        public DanePodpisuTyp DanePodpisu
        {
            get { return danePodpisuField; }
            set { danePodpisuField = value; }
        }
    }
}
