/*
 * Holds the assembly version strings as compile-time constants.
 */
namespace VersionInfo
{
  class VersionInfo
  {
    public VersionInfo(){}
    public const string AssemblyVersion = "1.0.31.0";
    public const string AssemblyFileVersion = "1.0.31.0";
    public const string AssemblyInformationalVersion = "1.0.31.0";
  }
}
