using System.Collections.Generic;
using System.Linq;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BazaKontrahentowProject.Entities.DatabaseUpdate
{
    /// <summary>
    /// The update scripts of the database's versions, per database type, in the order of their versions. The
    /// sources hold none: the structure of an opened database is brought up to the mappings by the session
    /// factory's schema update, so an upgrade runs no script and records the new version.
    /// </summary>
    public class DatabaseUpdateSettings
    {
        private static readonly List<UpdateScript> UpdateScripts = new List<UpdateScript>();

        public List<UpdateScript> GetUpdateScripts(DatabaseTypes databaseType)
        {
            return UpdateScripts.Where(x => x.DatabaseType == databaseType).OrderBy(x => x.Version).ToList();
        }
    }
}
