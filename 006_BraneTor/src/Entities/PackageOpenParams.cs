/*
 * Carries a package path and the option flags for opening it, as a plain property bag with no
 * behaviour.
 */
using Nordazo.AktywacjaAplikacji.Enums;

namespace BraneTor.Entities
{
    public class PackageOpenParams
    {
        public string Sciezka { get; set; }
        public bool TryingToOpenRecentlyConvertedFile { get; set; }
        public bool OpeningFromCloud { get; set; }
        public bool DeletePackageFile { get; set; }
        public bool DontAddToLastOpenedList { get; set; }
    }
}
