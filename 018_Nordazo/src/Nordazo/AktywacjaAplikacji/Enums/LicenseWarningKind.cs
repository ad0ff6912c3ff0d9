namespace Nordazo.AktywacjaAplikacji.Enums
{
    /// <summary>
    /// END_OF_LICENSE is zero, so an unset value reads as it.
    /// </summary>
    public enum LicenseWarningKind
    {
        END_OF_LICENSE = 0,
        LICENSE_EXPIRED = 1,
        AUTO_SCENARIO = 2,
        AUTO_TURN_OFF = 3,
    }
}
