using System.Linq;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    /// <summary>
    /// Result of loading flat file masks: a Status plus the deserialized Masks, both created in the
    /// constructor.
    /// </summary>
    public class FlatFilesMaskResult
    {
        public Status Status { get; set; }
        public Masks Masks { get; set; }
        
        public FlatFilesMaskResult()
        {
            Status = new Status(true);
            Masks = new Masks();
        }

        /// <summary>
        /// False when Masks, its list, or the list's contents are missing.
        /// </summary>
        public bool ThereAreAnyMasks()
        {
            return Masks != null && Masks.MasksList != null && Masks.MasksList.Any();
        }
    }
}
