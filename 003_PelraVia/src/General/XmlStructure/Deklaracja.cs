
/*
 * Under default XmlSerializer mapping, the root object holding one Naglowek element.
 */
namespace PelraVia.General.XmlStructure
{
    public class Deklaracja
    {
        public Naglowek Naglowek { get; set; }
    }
}
