/*
 * Holds a validation outcome as a flag and a message; both constructors leave Komunikat non-null,
 * and the default one starts as failed.
 */
namespace DrukProject.Validators
{
    public class ValidationInfo
    {
        public bool Status { get; set; }
        public string Komunikat { get; set; }

        public ValidationInfo()
        {
            Status = false;
            Komunikat = string.Empty;
        }

        public ValidationInfo(bool status, string komunikat)
        {
            Status = status;
            Komunikat = komunikat ?? string.Empty;
        }
    }
}
