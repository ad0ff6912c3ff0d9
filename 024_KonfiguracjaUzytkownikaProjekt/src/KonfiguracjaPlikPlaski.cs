using WzoryDrukowUstawienia;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Przechowuje konfigurację pliku plaskiego
    /// </summary>
    public class KonfiguracjaPlikPlaski
    {
        public string FlatFilesLocation
        {
            get;
            set;
        }


        /// <summary>
        /// The default folder comes from the shared settings. It is replaced by the value from the
        /// file when one is saved there.
        /// </summary>
        public KonfiguracjaPlikPlaski()
        {
            FlatFilesLocation = Ustawienia.KatalogPlikiPlaskie;
        }

        /// <summary>
        /// Pobranie sciezki do wczytywania pliku plaskiego. Nie da sie go ustawic ze wzgledu na wybor w okienku
        /// </summary>
        /// <returns></returns>
        public string GetFlatFilesPath()
        {
            // Null or empty location gives an empty string, never null.
            if (!string.IsNullOrEmpty(this.FlatFilesLocation))
            {

                // Every pair of backslashes becomes three. For example, a location starting with
                // two backslashes gains one, so "\\srv\dir" is returned as "\\\srv\dir". A
                // location without a double backslash is returned unchanged.
                return this.FlatFilesLocation.Replace(@"\\", @"\\\");
            }

            return string.Empty;
        }
    }
}
