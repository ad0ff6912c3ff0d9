/*
 * Holds the values describing one document: a success flag, a message, three integer identifiers
 * and three strings, exposed through IDocumentInfo. Each property reads and writes its own private
 * field directly, with no validation or conversion. Callers can therefore set values in any order
 * and get back exactly what they stored.
 */
#region Using

using DostawcaDrukowProject.Interfaces;

#endregion Using


namespace DostawcaDrukowProject.FormsManager.Helpers
{
    public class DocumentInfo : IDocumentInfo
    {
        /// <summary>
        /// Defaults to false until assigned, because the backing field is a plain bool.
        /// </summary>
        public bool Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// FormId, VersionId and FileVersionId read 0 when never assigned, so an unset id cannot be
        /// told apart from an explicit zero.
        /// </summary>
        public int FormId
        {
            get
            {
                return formId;
            }
            set
            {
                formId = value;
            }
        }

        public int VersionId
        {
            get
            {
                return versionId;
            }
            set
            {
                versionId = value;
            }
        }

        public int FileVersionId
        {
            get
            {
                return fileVersionId;
            }
            set
            {
                fileVersionId = value;
            }
        }

        /// <summary>
        /// FileLink, TestFileLink and FileShortName return null until assigned, so readers must
        /// handle null as well as empty strings.
        /// </summary>
        public string FileLink
        {
            get
            {
                return fileLink;
            }
            set
            {
                fileLink = value;
            }
        }

        public string TestFileLink
        {
            get
            {
                return testFileLink;
            }
            set
            {
                testFileLink = value;
            }
        }

        public string FileShortName
        {
            get
            {
                return fileShortName;
            }
            set
            {
                fileShortName = value;
            }
        }

        #region Private Fields

        private bool status;
        private string message;
        private int formId;
        private int versionId;
        private int fileVersionId;
        private string fileLink;
        private string testFileLink;
        private string fileShortName;

        #endregion Private Fields
    }
}
