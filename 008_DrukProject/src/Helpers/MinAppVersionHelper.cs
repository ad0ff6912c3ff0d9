using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.Interfejsy;
using DrukProject.Kontrolki;
using WzoryDrukowUstawienia;

namespace DrukProject.Helpers
{
    /// <summary>
    /// The minimal application versions that a package or a form asks for.
    /// </summary>
    public static class MinAppVersionHelper
    {
        /// <summary>
        /// Reads the configuration file (a package's or a form's) and tells whether the application in this version may
        /// open it: true when the file names no minimal version for this application, or one not above appVersion.
        /// </summary>
        public static bool MinAppVersionCheck<T>(string pathToConfigFile, Version appVersion, AplikacjeWykorzystujaceDruki appId) where T : IMinAppVersions
        {
            T config;
            using (var stream = File.Open(pathToConfigFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                config = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            var minimal = config.MinimalneWersjeAplikacji?.Where(x => x.Aplikacja == (int)appId).ToList();
            return minimal == null || minimal.All(x => appVersion >= x.MinimalnaWersja);
        }

        /// <summary>
        /// Sets the package's minimal versions to the highest that its forms' definition files ask for, one per application.
        /// </summary>
        public static void UpdateMinimalAppVersions(Package package)
        {
            var versions = package.GetPackageForms()
                .Select(form => Path.Combine(package.GetPathToExtractedFormFolder(form), Ustawienia.PlikKonfiguracyjny))
                .Where(File.Exists)
                .SelectMany(path => XDocument.Load(path).Descendants(nameof(MinimalnaWersjaAplikacji)))
                .Select(element => new MinimalnaWersjaAplikacji
                {
                    Aplikacja = (int?)element.Element(nameof(MinimalnaWersjaAplikacji.Aplikacja)) ?? 0,
                    MinimalnaWersja = new Version(
                        (int?)element.Element(nameof(MinimalnaWersjaAplikacji.MinAppMajor)) ?? 0,
                        (int?)element.Element(nameof(MinimalnaWersjaAplikacji.MinAppMinor)) ?? 0,
                        (int?)element.Element(nameof(MinimalnaWersjaAplikacji.MinAppBuild)) ?? 0,
                        (int?)element.Element(nameof(MinimalnaWersjaAplikacji.MinAppRevision)) ?? 0)
                })
                .GroupBy(x => x.Aplikacja)
                .Select(group => group.OrderByDescending(x => x.MinimalnaWersja).First());
            package.MinimalneWersjeAplikacji = new ObservableCollection<MinimalnaWersjaAplikacji>(versions);
        }
    }
}
