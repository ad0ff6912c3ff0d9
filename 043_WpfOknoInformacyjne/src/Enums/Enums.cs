namespace WpfOknoInformacyjne.Enums
{
    /// <summary>
    /// Where the notice window stands; the number comes from the notices web service.
    /// </summary>
    public enum Pozycja
    {
        Srodek,
        PrawyDolnyRog
    }

    /// <summary>
    /// How often a notice may be shown again; the number comes from the notices web service.
    /// </summary>
    public enum Czestotliwosc
    {
        Zawsze,
        Raz,
        Codziennie,
        CoTydzien,
        CoMiesiac,
        CoRok,
        Co6Dni,
        Co5Dni,
        Co4Dni,
        Co3Dni,
        Co2Dni
    }

    /// <summary>
    /// Whether the window shows the notice's own text or the page at its address.
    /// </summary>
    public enum ZrodloTresci
    {
        Tresc,
        Url
    }
}
