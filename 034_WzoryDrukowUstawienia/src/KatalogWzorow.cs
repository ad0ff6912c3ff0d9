using System;
using System.Globalization;
using System.IO;

namespace WzoryDrukowUstawienia
{
    /// <summary>
    /// The folder of the form templates that ship beside the program.
    /// </summary>
    public static class KatalogWzorow
    {
        public static string WzoryDrukowPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WzoryDrukow");
    }

    /// <summary>
    /// The regional settings of the forms: Polish culture.
    /// </summary>
    public class UstawieniaRegionalne
    {
        public static UstawieniaRegionalne Instance { get; } = new UstawieniaRegionalne();

        public CultureInfo CultureInfo { get; } = new CultureInfo(Ustawienia.NazwaCultureInfo);
    }
}
