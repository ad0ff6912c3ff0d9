using System;

namespace DostawcaDrukowProject.Calculations.ManagingPackageForms
{
    /// <summary>
    /// Result of attaching a package form: success flag, message, error details and the attached
    /// form's Guid.
    /// </summary>
    public class AttachPackageFormStatus
    {
        /// <summary>
        /// Wynik operacji.
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Komunikat o ewentualnym błędzie.
        /// </summary>
        public string Message { get { return this.mMessage; } set { this.mMessage = value; } }
        /// <summary>
        /// Szczegóły błędu.
        /// </summary>
        public string Details { get; set; }
        /// <summary>
        /// Guid of the package form the attach operation concerns.
        /// </summary>
        public Guid AttachedPackageFormGuid { get; set; }

        public AttachPackageFormStatus()
        {
        }

        private string mMessage;
    }
}
