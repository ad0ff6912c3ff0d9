using DostawcaDrukowProject.Calculations.Helpers;
using DrukProject.Entities.Package;

namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Dostarcza obiekt IFormProvider.
    /// </summary>
    public interface IFormsProviderCreator
    {
        /// <summary>
        /// Tworzy obiekt IFormsProvider.
        /// </summary>
        /// <param name="pathToPackageFile">Ścieżka do pliku paczki.</param>
        /// <param name="pathToExtractedPackage">Ścieżka, do której ma być wypakowana paczka, przekazywane podczas wydłuptywania paczki.</param>
        /// <param name="applicationInfo">Informacje o programie.</param>
        /// <returns>Obiekt IFormsProvider.</returns>
        IFormsProvider Get(string pathToPackageFile, string pathToExtractedPackage, ApplicationInfo applicationInfo);

        /// <summary>
        /// Tworzy obiekt IFormsProvider.
        /// </summary>
        /// <param name="package">Obiekt klasy Package.</param>
        /// <param name="applicationInfo">Informacje o programie.</param>
        /// <returns>Obiekt IFormsProvider.</returns>
        IFormsProvider Get(Package package, ApplicationInfo applicationInfo);
    }
}
