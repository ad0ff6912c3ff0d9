/*
 * Pairs an operation Status with an untyped response object.
 */
using StatusOperacji;

namespace IxraVo.JPK.Entities
{
    public class ProcessedResponse
    {
        public Status Status { get; set; }

        public object Response { get; set; }
    }
}
