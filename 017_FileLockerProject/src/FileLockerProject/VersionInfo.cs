/*
 * Declares three string constants that all carry the same version value, with no other members.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FileLockerProject
{
    class VersionInfo
    {
        public const string AssemblyVersion = "1.5.1.0";
        public const string AssemblyFileVersion = "1.5.1.0";
        public const string AssemblyInformationalVersion = "1.5.1.0";
    }
}
