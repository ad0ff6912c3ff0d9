namespace DostawcaDrukowProject.Texts.Separators {
    /// <summary>
    ///   Klasa zasobu z wyszukiwaniem zlokalizowanych ci¹gów itd.
    /// </summary>
    internal static partial class Errors {
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do {0} zdefiniowano formko {1} 
        ///  bez u¿ycia zmiennej {2} 
        /// .
        /// </summary>
        public static string BezDodaniaSeparatora {
            get {
                return ResourceManager.GetString("BezDodaniaSeparatora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do {0} u¿yto zmiennej {1} 
        /// dla formu³y zawieraj¹cej zdefiniowane separatory kategorii {2} 
        /// .
        /// </summary>
        public static string PrzyNieDodaniuSeparatroa {
            get {
                return ResourceManager.GetString("PrzyNieDodaniuSeparatroa", resourceCulture);
            }
        }
    }
}
