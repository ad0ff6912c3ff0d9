/*
 * Picks an importer by the source file's extension, compared case-insensitively. The 2017
 * statements extension and the form extension each get their own importer. Any other extension
 * returns null, which callers must check.
 */
using System.IO;
using DostawcaDrukowProject.Calculations.Helpers;
using WzoryDrukowUstawienia;

namespace BraneTor.FinancialStatements.Import
{
    public abstract class ImporterFactory
    {
        public static Importer GetImporter(string importSourceFilePath, ApplicationInfo applicationInfo)
        {
            var extension = new FileInfo(importSourceFilePath).Extension;
            if (string.Compare(extension, Ustawienia.Sprawozdanie2017Rozszerzenie, true) == 0)
                return new BilansNordazo2017Importer(importSourceFilePath);
            if (string.Compare(extension, Ustawienia.DrukRozszerzenie, true) == 0)
                return new BraneTorImporter(importSourceFilePath, applicationInfo);
            return null;
        }
    }
}
