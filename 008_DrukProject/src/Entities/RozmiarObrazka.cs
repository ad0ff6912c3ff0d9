using System.Xml.Serialization;

namespace DrukProject.Entities
{
    /// <summary>
    /// Klasa reprezentuje rozmiar obrazka
    /// </summary>
    public class RozmiarObrazka
    {
        /// <summary>
        /// Numer strony w pliku, dla którego mamy podany parametr rozmiarów obrazka
        /// </summary>
        public int NumerStrony { get; set; }
        /// <summary>
        /// Rozmiar podany w pikselach
        /// </summary>
        public string Piksele { get; set; }
        /// <summary>
        /// Rozmiar podany w milimetrach, musi mieć postać (0.262mmx0.262mm)
        /// </summary>
        public string Milimetry { get; set; }
    }
}
