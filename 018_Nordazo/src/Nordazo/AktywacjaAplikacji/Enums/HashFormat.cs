namespace Nordazo.AktywacjaAplikacji.Enums
{
    /// <summary>
    /// Registration is zero, so an unset HashFormat reads as Registration.
    /// </summary>
    public enum HashFormat
    {
        Registration = 0,
        Activation = 1,
        Deactivation = 2,
        Verification = 3,
        EmailVerification = 4,
        EmailVerificationChange = 5,
    }
}
