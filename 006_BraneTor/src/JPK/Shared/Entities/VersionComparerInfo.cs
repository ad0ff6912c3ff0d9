namespace BraneTor.JPK.Shared.Entities
{
    using BraneTor.JPK.Shared.Enums;

    using StatusOperacji;

    /// <summary>
    /// Informacje wynikowe papięrównania dwóch wersji dokumentu.
    /// </summary>
    public class VersionComparerInfo
    {
        /// <summary>
        /// Both fields are readonly and set only in the constructor, so an instance never changes
        /// after creation, though the Status object it points to may still be changed elsewhere.
        /// </summary>
        private readonly Status status;

        private readonly VersionCompareResult versionCompareResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionComparerInfo"/> class.
        /// </summary>
        /// <param name="status">
        /// Informacje wynikowe o wykonaniu porównania.
        /// </param>
        /// <param name="versionCompareResult">
        /// Wynik porównania wersji dokumentów.
        /// </param>
        public VersionComparerInfo(Status status, VersionCompareResult versionCompareResult)
        {
            // Neither argument is checked, so a null status is stored as given.
            this.status = status;
            this.versionCompareResult = versionCompareResult;
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public Status Status => this.status;

        /// <summary>
        /// Gets the wynik porównania.
        /// </summary>
        public VersionCompareResult VersionCompareResult => this.versionCompareResult;
    }
}
