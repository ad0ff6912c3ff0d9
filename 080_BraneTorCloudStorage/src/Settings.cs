using System;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTorCloudStorage
{
    public static class Settings
    {
        /// <summary>
        /// The file beside a package opened from the cloud that holds its PackageCloudInfo.
        /// </summary>
        public const string CloudInfoFileName = "PackageCloudInfo.xml";

        /// <summary>
        /// The address whose answer shows that the cloud service can be reached.
        /// </summary>
        public static Uri TestServer(CloudServices cloudService)
        {
            return new Uri("https://www.googleapis.com/");
        }
    }
}
