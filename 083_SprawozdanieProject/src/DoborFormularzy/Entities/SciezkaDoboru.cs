using System.Collections.Generic;
using SprawozdanieProject.Sprawozdanie.Entities.Save;

namespace SprawozdanieProject.DoborFormularzy.Entities
{
    /// <summary>
    /// The statement's selection path: the forms chosen for it.
    /// </summary>
    public class SciezkaDoboru
    {
        public List<WybranyDruk> WybraneDruki { get; set; } = new List<WybranyDruk>();
    }

    /// <summary>
    /// A form chosen on the selection path, with its saved data (null while it has none).
    /// </summary>
    public class WybranyDruk
    {
        public DrukZapis DrukZapisany { get; set; }
    }
}
