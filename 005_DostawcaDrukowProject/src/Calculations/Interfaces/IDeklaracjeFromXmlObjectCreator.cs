/*
 * Declares a generic factory building a reference-type T from an XML file path.
 */
namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface IDeklaracjeFromXmlObjectCreator
    {
        T CreateFromXmlFile<T>(string xmlFilePath)
            where T : class;
    }
}
