namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Zachowuje identyfikator UPO pobrany z serwera.
    /// </summary>
    public interface IPackageStoreDeclarationId
    {
        /// <summary>
        /// Stores the document identifier received from the server.
        /// </summary>
        void SaveDeclarationDocumentId(string documentId);
    }
}
