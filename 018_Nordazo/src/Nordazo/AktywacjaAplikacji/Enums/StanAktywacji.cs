namespace Nordazo.AktywacjaAplikacji.Enums
{
    /// <summary>
    /// NIEAKTYWNA is zero, so a fresh, unassigned value reads as inactive.
    /// </summary>
    public enum StanAktywacji
    {
        NIEAKTYWNA = 0,
        AKTYWNA = 1,
    }
}
