using StatusOperacji;
using System.IO;

namespace BraneTor.DatabaseUpdater
{
    /// <summary>
    /// Checks the configuration of the file database's engine before a new file database is stamped with
    /// its version: the database file lives in the user-settings folder, which must exist.
    /// </summary>
    internal static class FirebirdConfigurationChecker
    {
        internal static Status CheckConfiguration()
        {
            string katalog = WzoryDrukowUstawienia.Ustawienia.KatalogUstawieniaUzytkownika;
            return Directory.Exists(katalog)
                ? new Status(true)
                : new Status(false, string.Format("Brak katalogu bazy danych: {0}", katalog));
        }
    }
}
