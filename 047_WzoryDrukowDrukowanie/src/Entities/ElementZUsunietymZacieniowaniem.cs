using System.Windows;

namespace WzoryDrukowDrukowanie.Entities
{
    /// <summary>
    /// A page element whose shading (a background or fill) was left out of the print, with the value it had.
    /// </summary>
    public class ElementZUsunietymZacieniowaniem
    {
        public DependencyObject Element { get; set; }

        public DependencyProperty Wlasciwosc { get; set; }

        /// <summary>
        /// The local value the property had (DependencyProperty.UnsetValue when it had none).
        /// </summary>
        public object WartoscLokalna { get; set; }
    }
}
