namespace IxraVo.Klasy
{
    /// <summary>
    /// Klasa do przechowywania informacji o typie podpisu, w postaci wartości i nazwy
    /// </summary>
    public class TypPodpisu
    {
        #region metody

        /// <summary>
        /// Metoda zwraca informację o typie podpisu
        /// </summary>
        public static string InformacjaTypPodpisu(int typ)
        {
            // Codes other than 1, 2 and 4, including 3, return an empty string.
            string info = string.Empty;
            switch (typ)
            {
                case 1: info = "Podpis na platformie ePUAP"; break;
                case 2: info = "Podpis POTWIERDZONY SŁOWEM"; break;
                case 4: info = "[Czystopis]"; break;
            }

            return info;
        }
        #endregion // metody
    }
}
