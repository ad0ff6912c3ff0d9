/*
 * Holds the assembly, file and informational version strings as constants.
 */
using System.Reflection;

namespace ObjectCopier
{
  class VersionInfo
  {
    public const string AssemblyVersion = "2.6.4.0";
    public const string AssemblyFileVersion = "2.6.4.0";
    public const string AssemblyInformationalVersion = "2.6.4.0";
  }
}
