using SprawozdanieProject.DoborFormularzy.Entities;

namespace SprawozdanieProject.Sprawozdanie.Entities
{
    /// <summary>
    /// A statement saved by the maker's Bilans Nordazo 2017 program, as far as 006's importer reads
    /// it: the forms chosen on its selection path, each with its saved data.
    /// </summary>
    public class Sprawozdanie
    {
        public SciezkaDoboru SciezkaDoboru { get; set; }

        /// <summary>
        /// Reads the statement from its file, unpacked into the given folder. The layout of that
        /// program's files is not in the sources, so nothing is read: null, which the importer
        /// reports as a missing source statement.
        /// </summary>
        public static Sprawozdanie ToObject(string pathToFile, string pathToExtractedFolder)
        {
            return null;
        }
    }
}
