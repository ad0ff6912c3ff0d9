namespace BraneTorSharedResources.Controls.Slownik.Enums
{
    /// <summary>
    /// Direction in which the dictionary list's selection moves (arrow keys).
    /// </summary>
    public enum KierunekPrzechodzenia
    {
        UP,
        DOWN,
    }
}
