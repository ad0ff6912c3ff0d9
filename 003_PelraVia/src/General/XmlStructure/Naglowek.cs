
/*
 * Four strings read from the Naglowek element; elements absent from the XML leave their property
 * null.
 */
namespace PelraVia.General.XmlStructure
{
    public class Naglowek
    {
        public string KodFormularza { get; set; }

        public string KodSystemowy { get; set; }

        public string WersjaSchemy { get; set; }

        public string WariantFormularza { get; set; }
    }
}
