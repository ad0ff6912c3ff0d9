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
    public class DaneZPOsobyFizycznejTyp
    {
        private string imieField;

        private string imieDrugieField;

        private NazwiskoTyp nazwiskoField;

        public string Imie
        {
            get { return imieField; }
            set { imieField = value; }
        }

        public string ImieDrugie
        {
            get { return imieDrugieField; }
            set { imieDrugieField = value; }
        }
        
        public NazwiskoTyp Nazwisko
        {
            get { return nazwiskoField; }
            set { nazwiskoField = value; }
        }
    }
}
