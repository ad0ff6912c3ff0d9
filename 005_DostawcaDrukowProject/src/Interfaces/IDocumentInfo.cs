namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Ogólny interfejs z danymi na temat pobieranego dokumentu.
    /// </summary>
    public interface IDocumentInfo
    {
        /// <summary>
        /// Status and Message report the outcome of the lookup.
        /// </summary>
        bool Status { get; set; }

        string Message { get; set; }

        int FormId { get; set; }

        int VersionId { get; set; }

        int FileVersionId { get; set; }

        /// <summary>
        /// FileLink and TestFileLink hold separate download addresses.
        /// </summary>
        string FileLink { get; set; }

        string TestFileLink { get; set; }

        string FileShortName { get; set; }
    }
}
