namespace Nordazo.AktywacjaAplikacji.Enums
{
    /// <summary>
    /// BRAK_DANYCH is zero, the value an unassigned field of this type holds.
    /// </summary>
    public enum RodzajAktywacji
    {
        BRAK_DANYCH = 0,
        DARMOWA = 1,
        KOMERCYJNA = 2,
    }
}
