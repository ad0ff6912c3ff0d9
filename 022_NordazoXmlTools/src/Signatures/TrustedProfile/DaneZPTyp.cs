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
    [XmlType(Namespace="http://crd.gov.pl/xml/schematy/ppzp/")]
    public class DaneZPTyp
    {
        private DaneZPOrganizacjiTyp daneZPOrganizacjiField;
        private DaneZPOsobyFizycznejTyp daneZPOsobyFizycznejField;
        
        public DaneZPOrganizacjiTyp DaneZPOrganizacji
        {
            get { return daneZPOrganizacjiField; }
            set { daneZPOrganizacjiField = value; }
        }
        
        public DaneZPOsobyFizycznejTyp DaneZPOsobyFizycznej
        {
            get { return daneZPOsobyFizycznejField; }
            set { daneZPOsobyFizycznejField = value; }
        }
    }
}
