/*
 * Stores a form's full and short name and derives a display separator between them; the separator
 * is marked XmlIgnore, so XML serialization carries only the two names.
 */
using System.Xml.Serialization;

namespace BraneTor.OstatnioOtwarte
{
    public class DrukGlownyWPaczce
    {
        private string _nazwa;
        private string _nazwaSkrocona;

        public string Nazwa
        {
            get => _nazwa;
            set => _nazwa = value;
        }

        public string NazwaSkrocona
        {
            get => _nazwaSkrocona;
            set => _nazwaSkrocona = value;
        }

        [XmlIgnore]
        public string Separator
        {
            get
            {
                // Gives " - " only when both names are non-empty, otherwise an empty string.
                if (string.IsNullOrEmpty(NazwaSkrocona))
                {
                    return string.Empty;
                }
                else if (string.IsNullOrEmpty(Nazwa))
                {
                    return string.Empty;
                }

                return " - ";
            }
        }
    }
}
