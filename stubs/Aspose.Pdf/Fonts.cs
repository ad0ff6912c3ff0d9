// Part of the Aspose.Pdf stand-in (not served): finds TrueType files for the font names the reports ask for, in the system's font folders, for PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace Aspose.Pdf
{
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly object Sync = new object();
        private static List<string> files;

        internal static void Register()
        {
            lock (Sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string key = Normalize(familyName);
            List<string> family = Files.Where(f => Normalize(Path.GetFileNameWithoutExtension(f)).StartsWith(key)).ToList();
            if (family.Count == 0)
            {
                // The reports name Windows fonts (Verdana, Arial); elsewhere a common sans face stands in.
                family = new[] { "arial", "liberationsans", "dejavusans" }
                    .Select(k => Files.Where(f => Normalize(Path.GetFileNameWithoutExtension(f)).StartsWith(k)).ToList())
                    .FirstOrDefault(l => l.Count > 0) ?? Files;
            }
            if (family.Count == 0)
            {
                throw new InvalidOperationException("No TrueType font was found for '" + familyName + "'.");
            }
            string regular = family.OrderBy(f => f.Length).First();
            string boldFace = family.Where(f => Normalize(Path.GetFileNameWithoutExtension(f)).Contains("bold") || Normalize(Path.GetFileNameWithoutExtension(f)) == key + "b")
                                    .OrderBy(f => f.Length).FirstOrDefault();
            string chosen = bold && boldFace != null ? boldFace : regular;
            return new FontResolverInfo(chosen, bold && boldFace == null, italic);
        }

        public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);

        private static string Normalize(string name) => name.Replace(" ", string.Empty).Replace("-", string.Empty).ToLowerInvariant();

        private static List<string> Files
        {
            get
            {
                if (files == null)
                {
                    string[] folders =
                    {
                        Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                        "/usr/share/fonts", "/usr/local/share/fonts",
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts")
                    };
                    files = folders.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                                   .SelectMany(d => Directory.GetFiles(d, "*.*", SearchOption.AllDirectories))
                                   .Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase))
                                   .ToList();
                }
                return files;
            }
        }
    }
}
