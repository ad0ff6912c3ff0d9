/*
 * Supplies the registry roots for licensing by pairing the local machine hive with a subkey.
 */
using Microsoft.Win32;
using Nordazo.WindowsRegistryHandler;

namespace Licensing
{
    internal abstract class RegistryPaths
    {
        internal static SciezkaLokalizacja LicensePath()
        {
            return new SciezkaLokalizacja(Registry.LocalMachine, StatusCodeProvider.ResourceLookup.GetString(12452));
        }

        /// <summary>
        /// This literal subkey is the shared root for every RegistryKeys location.
        /// </summary>
        internal static SciezkaLokalizacja BasePath()
        {
            return new SciezkaLokalizacja(Registry.LocalMachine, @"SOFTWARE\Nordazo\Update");
        }
    }
}
