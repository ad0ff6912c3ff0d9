// ApplicationUpdateChecker (the maker's update checker; not in the sources): what the update server says of the newest version.
using System;

namespace ApplicationUpdateChecker.Entities
{
    public class AktualizacjaInfo
    {
        public Version NumerWersji { get; set; }

        /// <summary>
        /// The installer's address, as the version information gives it (relative to the application address or absolute).
        /// </summary>
        public string Sciezka { get; set; }

        public WersjaBazyDanychInfo WersjaBazyDanychInfo { get; set; }

        public bool JestBlad { get; set; }

        public string Blad { get; set; }
    }

    public class WersjaBazyDanychInfo
    {
        public Version NumerWersjiBazyDanych { get; set; }
    }

    public class InstallerInfo
    {
        public bool Error { get; set; }

        /// <summary>
        /// The downloaded installer's path.
        /// </summary>
        public string Sciezka { get; set; }
    }

    public class DownloadInfo
    {
        public long DownloadedData { get; set; }

        public long DataToDownload { get; set; }
    }
}
