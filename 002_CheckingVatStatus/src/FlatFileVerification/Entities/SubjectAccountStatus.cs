/*
 * Per-contractor outcome of an account verification: whether it was checked and found.
 */
using BazaKontrahentowProject.Entities;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class SubjectAccountStatus
    {
        public bool AccountWasFound { get; set; }
        public bool AccountWasChecked { get; set; }
        public Kontrahent Subject { get; set; }
    }
}
