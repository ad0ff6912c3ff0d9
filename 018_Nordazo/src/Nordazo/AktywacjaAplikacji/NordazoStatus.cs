namespace Nordazo.AktywacjaAplikacji
{
    /// <summary>
    /// Status messages of AktywacjaMechanizmy.
    /// </summary>
    public abstract class NordazoStatus
    {
        /// <summary>
        /// Each getter returns the same fixed Polish literal, so editing one text changes it
        /// wherever it is read.
        /// </summary>
        public static string LicenseDataRetrievingError => "Nie udało się pobrać danych licencji do automatycznego przedłużenia.";
        public static string LoginDataSaveError => "Nie udało się zapisać danych logowania.";
        public static string LicensedUserConfigurationError => "Nie udało się zapisać danych użytkownika licencji.";
    }
}
