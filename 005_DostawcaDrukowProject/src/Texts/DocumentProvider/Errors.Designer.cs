namespace DostawcaDrukowProject.Texts.DocumentProvider {
    /// <summary>
    ///   Klasa zasobu z wyszukiwaniem zlokalizowanych ci¹gów itd.
    /// </summary>
    public partial class Errors : DostawcaDrukowProject.Interfaces.IProviderTexts {
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie uda³o siê otworzyæ lub utworzyæ pliku do weryfikacji..
        /// </summary>
        public string Error_NoFile {
            get {
                return ResourceManager.GetString("Error_NoFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas sprawdzania struktury otwieranego pliku..
        /// </summary>
        public string Error_CheckingFileStructure {
            get {
                return ResourceManager.GetString("Error_CheckingFileStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Plik powinien byæ w nowym formacie..
        /// </summary>
        public string Error_ShouldHaveNewFormat {
            get {
                return ResourceManager.GetString("Error_ShouldHaveNewFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie uda³o siê odczytaæ obiektu paczki zawieraj¹cego informacje UPO..
        /// </summary>
        public string Error_Empty_CreatingPackageObject {
            get {
                return ResourceManager.GetString("Error_Empty_CreatingPackageObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Brak linku do dokumentu w pliku za³¹czonym do raportu UPO..
        /// </summary>
        public string Error_MissingDocumentLink {
            get {
                return ResourceManager.GetString("Error_MissingDocumentLink", resourceCulture);
            }
        }
    }
}
