namespace BraneTorSharedResources.Controls.Slownik.Enums
{
    /// <summary>
    /// The direction the dictionary list's selection moves in.
    /// </summary>
    public enum KierunekPrzechodzenia
    {
        UP,
        DOWN
    }
}
