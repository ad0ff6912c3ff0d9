using System.Threading.Tasks;
using DostawcaDrukowProject.Enums;
using DrukProject.Entities.Package;

namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Dostawca danych na temat dokumentów na serwerach.
    /// </summary>
    public interface IDocumentServerInfoProvider
    {
        /// <summary>
        /// Pobiera informację o dokumencie na serwerze.
        /// </summary>
        /// <param name="documentType">Rodzaj dokumentu.</param>
        /// <param name="idDocument">Jeżeli wartość jest równa null, to jest szukany dokument "aktualny" z parametry z pozostałymi parametrami. Jeżeli wartość jest różna od null, to wyszukiwany jest dokument o podanym identyfikatorze.</param>
        /// <param name="wersjaDokumentu">"Wersja" dokumentu. Jeżeli wartość parametru jest różna od null i parametr idDocument jest null, wybierana jest wersja dokumentu zgodna z tym parametrem. Jeżeli ten parametr jest null i parametr idDocument jest null, wybierany jest dokument z zawsze najnowszą wersją.</param>
        /// <returns>Informacja o wyszukiwanym dokumencie.</returns>
        IDocumentInfo GetDocumentInfo(DocumentType documentType, int? idDocument, string wersjaDokumentu);

        /// <summary>
        /// Checks asynchronously whether a newer receipt is available for the given package.
        /// </summary>
        Task<bool> CheckIfUpoUpdateIsAvailableAsync(Package upoPackage);
    }
}
