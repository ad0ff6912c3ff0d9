namespace Nordazo.AktywacjaAplikacji.Enums
{
    /// <summary>
    /// BRAK_KONTA is zero, so a default or unset value means this.
    /// </summary>
    public enum RodzajKonta
    {
        BRAK_KONTA = 0,
        LicencjaPosiadaDostep = 1,
    }
}
