/*
 * Holds the assembly version strings as constants, which compile into every referencing assembly.
 */
namespace Nordazo.VersionInfo
{
    public static class VersionInfo
    {
        public const string AssemblyVersion = "3.0.11.0";
        public const string AssemblyFileVersion = "3.0.11.0";
        public const string AssemblyInformationalVersion = "3.0.11.0";
    }
}
