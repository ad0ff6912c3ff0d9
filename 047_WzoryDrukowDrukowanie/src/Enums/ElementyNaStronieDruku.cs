namespace WzoryDrukowDrukowanie.Enums
{
    /// <summary>
    /// The tags of the elements that the printing adds to a page beside the form: the frame of the printable area
    /// (drawn behind the page) and the footer (moved with the left margin).
    /// </summary>
    public enum ElementyNaStronieDruku
    {
        tlo,
        usuwalny,
    }
}
