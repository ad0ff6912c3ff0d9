/*
 * Registers no relations, so HasRelations is false and GetRelatedFiles returns nothing for any
 * kind.
 */
namespace DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations
{
    public class KrsFileRelationsManager : FileRelationsManager
    {
        protected override void RegisterFilesRelations()
        {
        }
    }
}
