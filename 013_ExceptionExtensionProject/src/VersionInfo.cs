using System;
using System.Reflection;

[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("1.1.60.0")]
[assembly: AssemblyFileVersion("1.1.60.0")]

namespace ExceptionExtensionProject
{
    // Version information for an assembly consists of the following four values:
    //
    //      Major Version
    //      Minor Version 
    //      Build Number
    //      Revision
    //
    /// <summary>
    /// Information about versioning of the code
    /// </summary>
    internal class VersionInfo
    {
        /// <summary>
        /// These constants repeat the assembly attribute values above, so a version bump has to
        /// change both places to keep them in step.
        /// </summary>
        public const string AssemblyVersion					= "1.1.60.0";
    	public const string AssemblyFileVersion				= "1.1.60.0";
    	public const string AssemblyInformationalVersion	= "1.1.60.0";
    }
}
