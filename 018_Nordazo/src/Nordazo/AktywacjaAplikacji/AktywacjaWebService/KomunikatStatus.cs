namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    /// <summary>
    /// The service's answer to a key or user-name request (006 password reset and login reminder read it):
    /// whether it succeeded, its message and the encrypted key.
    /// </summary>
    public partial class KomunikatStatus {

        public bool Status { get; set; }

        public string Message { get; set; }

        public string Code { get; set; }
    }
}
