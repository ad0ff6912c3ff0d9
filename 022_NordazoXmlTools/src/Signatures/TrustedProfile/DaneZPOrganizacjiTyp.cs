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
    public class DaneZPOrganizacjiTyp
    {
        private string idZaufanegoProfiluField;

        private string idKontaOrganizacjiEpuapField;
        
        [XmlElement(DataType = "positiveInteger")]
        public string IdZaufanegoProfilu
        {
            get { return idZaufanegoProfiluField; }
            set { idZaufanegoProfiluField = value; }
        }
        
        public string IdKontaOrganizacjiEpuap
        {
            get { return idKontaOrganizacjiEpuapField; }
            set { idKontaOrganizacjiEpuapField = value; }
        }
    }
}
