using KonfiguracjaUzytkownikaProjekt;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Dostępne typy baz danych 
    /// </summary>
    public enum DatabaseTypes
    {
        /// <summary>
        /// Brak
        /// </summary>
        NONE,

        /// <summary>
        /// Baza Plikowa
        /// </summary>
        FILE_DB,
              
        /// <summary>
        /// Baza na serwerze
        /// </summary>
        REMOTE_SERVER_DB,
    }

}
