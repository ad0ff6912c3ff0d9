namespace BraneTorCloudStorage
{
    public static class Settings
    {
        /// <summary>
        /// The file beside a package opened from the cloud that holds its PackageCloudInfo.
        /// </summary>
        public const string CloudInfoFileName = "PackageCloudInfo.xml";
    }
}
