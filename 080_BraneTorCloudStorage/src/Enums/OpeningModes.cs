namespace BraneTorCloudStorage.Enums
{
    /// <summary>
    /// Whether the cloud explorer picks a file to open or a place and name to save under.
    /// </summary>
    public enum OpeningModes
    {
        Open,
        Save
    }
}
