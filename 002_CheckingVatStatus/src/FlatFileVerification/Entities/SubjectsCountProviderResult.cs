/*
 * Holds a Status and a subject count, both set once in the constructor and read-only afterwards.
 */
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class SubjectsCountProviderResult
    {
        public SubjectsCountProviderResult(Status status, int subjectsCount)
        {
            Status = status;
            SubjectsCount = subjectsCount;
        }

        public Status Status { get; }
        public int SubjectsCount { get; }
    }
}
