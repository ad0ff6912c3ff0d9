using System.Reflection;

namespace AssemblyInfoProject
{
    /// <summary>
    /// Reads the product, company and version attributes of an assembly.
    /// </summary>
    public class AssemblyInfoClass
    {
        public AssemblyInfoElement Info(Assembly assembly)
        {
            if (assembly == null)
            {
                return null;
            }

            var version = assembly.GetName().Version;
            return new AssemblyInfoElement
            {
                AssemblyProduct = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty,
                AssemblyCompany = assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty,
                AssemblyVersion = version?.ToString() ?? string.Empty,
                Assembly4Version = version == null ? string.Empty : version.ToString(4),
            };
        }
    }

    /// <summary>
    /// The attributes of one assembly; versions as text ("1.2.3.4").
    /// </summary>
    public class AssemblyInfoElement
    {
        public string AssemblyProduct { get; set; }

        public string AssemblyCompany { get; set; }

        public string AssemblyVersion { get; set; }

        /// <summary>
        /// The version with all four parts.
        /// </summary>
        public string Assembly4Version { get; set; }

        /// <summary>
        /// The product's name, which the program reports as its application name.
        /// </summary>
        public override string ToString()
        {
            return AssemblyProduct;
        }
    }
}
