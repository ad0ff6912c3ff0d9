/*
 * Progress and outcome of extracting one archive entry. The constructor creates ExtractionStatus
 * up front so it is never null on a new instance.
 */
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class ExtractionInfo
    {
        public string ExtractedFilePath { get; set; }
        public string ExtractedEntryName { get; set; }
        /// <summary>
        /// Read progress for the entry being extracted.
        /// </summary>
        public double PercentageRead { get; set; }
        public long ExtractedEntrySize { get; set; }
        public bool ExtractionFinishedSuccessfully { get; set; }
        public Status ExtractionStatus { get; set; }

        public ExtractionInfo()
        {
            ExtractionStatus = new Status(true);
        }
    }
}
