using System.Collections.Generic;
using BazaKontrahentowProject.Entities;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    /// <summary>
    /// Holds a Status and a contractor list, both fixed at construction. Subjects may be null when
    /// loading failed, so check Status first.
    /// </summary>
    public class SubjectsListProviderResult
    {
        public SubjectsListProviderResult(Status status, List<Kontrahent> subjects)
        {
            Status = status;
            Subjects = subjects;
        }

        public Status Status { get; }
        public List<Kontrahent> Subjects { get; }
    }
}
