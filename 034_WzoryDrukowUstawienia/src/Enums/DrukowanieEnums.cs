namespace WzoryDrukowUstawienia.Enums
{
    /// <summary>
    /// How a printed page is scaled: original size, by a percentage, or fitted to the paper.
    /// </summary>
    public enum TrybSkalowania
    {
        Oryginalny,
        Procentowy,
        Dopasowanie,
    }

    /// <summary>
    /// Horizontal placement of the print on the paper; the values follow the order of the combo box items.
    /// </summary>
    public enum WyrownanieDrukuPoziome
    {
        Lewy,
        Srodek,
        Prawy,
    }

    /// <summary>
    /// Vertical placement of the print on the paper; the values follow the order of the combo box items.
    /// </summary>
    public enum WyrownanieDrukuPionowe
    {
        Gorny,
        Srodek,
        Dolny,
    }
}

namespace WzoryDrukowUstawienia.Enums
{
    /// <summary>
    /// Which pages of the print preview are printed; the values follow the order of the preview's options.
    /// </summary>
    public enum CoDrukowac
    {
        Wszystkie,
        JednaStrona,
        DowolnyZakres,
        Parzyste,
        Nieparzyste,
    }

    /// <summary>
    /// The margin of a printed page that the preview moves the print by.
    /// </summary>
    public enum RodzajMarginesu
    {
        Lewy,
        Gorny,
    }
}
