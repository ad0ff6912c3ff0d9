using System;
using System.IO;
using System.Xml.Serialization;

namespace IxraVo
{
    /// <summary>
    /// The authorising data (NIP or PESEL, first name, surname, birth date, income amount) that an unsigned
    /// declaration carries instead of a signature, in the MF schema's namespace.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/")]
    [XmlRoot(Namespace = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/", IsNullable = false)]
    public class DaneAutoryzujace
    {
        [XmlElement("NIP", typeof(string))]
        [XmlElement("PESEL", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }

        public string ImiePierwsze { get; set; }

        public string Nazwisko { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime DataUrodzenia { get; set; }

        public decimal Kwota { get; set; }

        public virtual void SaveToFile(string fileName)
        {
            using (var plik = File.Create(fileName))
                new XmlSerializer(typeof(DaneAutoryzujace)).Serialize(plik, this);
        }
    }
}
