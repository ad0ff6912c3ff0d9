namespace BraneTorCloudStorage.Enums
{
    /// <summary>
    /// The program on whose behalf a cloud file is opened or written.
    /// </summary>
    public enum ApplicationsUsingCloud
    {
        BraneTor,
        WalidatorNordazo,
    }
}
