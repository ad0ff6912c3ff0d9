/*
 * Pairs an operation status with a link, and both are read-only after construction.
 */
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class DownloadLinkInfo
    {
        public Status Status { get; }
        public string Link { get; }

        /// <summary>
        /// Used when no link could be made, so Link stays null.
        /// </summary>
        public DownloadLinkInfo(Status status)
        {
            Status = status;

        }

        public DownloadLinkInfo(Status status, string link)
        {
            Status = status;
            Link = link;
        }
    }
}
