/*
 * Pairs a Status with a parsed flat file Header. The constructor creates both, so neither starts
 * out null.
 */
using StatusOperacji;

namespace CheckingVatStatus.Entitites
{
    public class FlatFileHeaderResult
    {
        public Status Status { get; set; }
        public Header Header { get; set; }
        
        public FlatFileHeaderResult()
        {
            Status = new Status(true);
            Header = new Header();
        }
    }
}
