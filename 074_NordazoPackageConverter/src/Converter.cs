// Nordazo.PackageConverter (the maker's converter of forms files in the old format; not in the sources): the new-format check, and a conversion that reports that the old format cannot be converted here.
using System.IO;
using StatusOperacji;
using WzoryDrukowUstawienia;

namespace Nordazo.PackageConverter
{
    public static class Converter
    {
        /// <summary>
        /// An unpacked file has the new format when it is a package: its folder holds the package configuration file.
        /// </summary>
        public static bool FileHasNewFormat(string unpackedFilePath)
        {
            return File.Exists(Path.Combine(unpackedFilePath, Ustawienia.PackageConfigFile));
        }

        /// <summary>
        /// The layout of the old format is not in the sources, so nothing is converted: the status fails and no file is made.
        /// </summary>
        public static Status Convert(string unpackedFilePath, out string convertedFilePath)
        {
            convertedFilePath = string.Empty;
            return new Status(false, "Plik w starym formacie nie może zostać przekonwertowany.", unpackedFilePath);
        }
    }
}
