namespace WzoryDrukowUstawienia.Enums
{
    /// <summary>
    /// The user's answer to which column of an imported balance sheet is taken into the form.
    /// </summary>
    public enum BilansImportKolumnaOdpowiedz
    {
        Anuluj,
        RokBiezacy,
        RokPoprzedni,
    }
}
