/*
 * Describes one numeric API status code with its text, whether it counts as success, and whether
 * it is the final successful outcome; properties are only set through the constructor.
 */
namespace ElectronicFinancialStatements.KasApi.ApiStatusCodes
{
    public class StatusCode 
    {
        public int Code { get; private set; }
        public string Description { get; private set; }
        public bool Success { get; private set; }
        public bool IsFinalSuccess { get; private set; }

        /// <summary>
        /// Leaves Code at 0, Description null and both flags false.
        /// </summary>
        public StatusCode() { }

        public StatusCode(int code, string description, bool success, bool isFinalSuccess = false)
        {
            this.Code = code;
            this.Description = description;
            this.Success = success;
            this.IsFinalSuccess = isFinalSuccess;
        }
    }
}
