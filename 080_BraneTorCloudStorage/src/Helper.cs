namespace BraneTorCloudStorage
{
    /// <summary>
    /// The cloud's texts that the program shows.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// These are fixed Polish texts, not taken from resources, so they do not change with the
        /// culture.
        /// </summary>
        public static class Teksty
        {
            public static class Przyciski
            {
                public static string UstawieniaServeraPlikow => "Ustawienia serwera plików";
            }

            public static class Informacje
            {
                public static string DrukZapisanyWChmurze => "Druk został zapisany na serwerze zdalnym.";

                public static string BladZapisywaniaDruku => "Wystąpił błąd podczas zapisywania druku na serwerze zdalnym.";
            }
        }
    }
}
