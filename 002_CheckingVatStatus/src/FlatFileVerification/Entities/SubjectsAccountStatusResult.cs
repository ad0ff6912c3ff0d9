using System;
using System.Collections.Generic;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    /// <summary>
    /// Aggregate outcome of verifying contractors' accounts, with one SubjectAccountStatus per
    /// contractor.
    /// </summary>
    public class SubjectsAccountStatusResult
    {
        public Status Status { get; set; }
        public List<SubjectAccountStatus> SubjectsAccountStatus { get; set; }
        public int VerifiedSubjects { get; set; }
        public bool VerificationSuccessfull { get; set; }
        public DateTime VerificationDate { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so entries can be added straight away.
        /// VerificationDate stays DateTime.MinValue until it is set.
        /// </summary>
        public SubjectsAccountStatusResult()
        {
            Status = new Status(true);
            SubjectsAccountStatus = new List<SubjectAccountStatus>();
        }
    }
}
