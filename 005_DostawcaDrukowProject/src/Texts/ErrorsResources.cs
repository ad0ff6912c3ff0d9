using System.Globalization;
using System.Resources;

namespace DostawcaDrukowProject.Texts
{
    /// <summary>
    /// The resource half of Errors.Designer.cs: the texts are in Errors.resx beside it.
    /// </summary>
    public abstract partial class Errors
    {
        /// <summary>
        /// The manager is created on first use and reused after that.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// resourceCulture is never assigned here, so it stays null. With a null culture, GetString
        /// looks the text up for the current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            // The base name must match the embedded resource's namespace and file name. A mismatch
            // makes GetString throw MissingManifestResourceException.
            get { return resourceMan ?? (resourceMan = new ResourceManager("DostawcaDrukowProject.Texts.Errors", typeof(Errors).Assembly)); }
        }

        public static string FillingJKP_PKPiRSummaryFailed => ResourceManager.GetString("FillingJKP_PKPiRSummaryFailed", resourceCulture);

        public static string FillingJKP_EWPSummaryFailed => ResourceManager.GetString("FillingJKP_EWPSummaryFailed", resourceCulture);

        public static string FailureOverwriteFiles => ResourceManager.GetString("FailureOverwriteFiles", resourceCulture);
    }
}

namespace DostawcaDrukowProject.Texts.DocumentProvider
{
    public partial class Errors
    {
        /// <summary>
        /// Each Errors class in its own namespace keeps its own manager, reading its own resource
        /// file.
        /// </summary>
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("DostawcaDrukowProject.Texts.DocumentProvider.Errors", typeof(Errors).Assembly)); }
        }
    }
}

namespace DostawcaDrukowProject.Texts.UpoProvider
{
    public partial class Errors
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("DostawcaDrukowProject.Texts.UpoProvider.Errors", typeof(Errors).Assembly)); }
        }
    }
}

namespace DostawcaDrukowProject.Texts.Separators
{
    internal static partial class Errors
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("DostawcaDrukowProject.Texts.Separators.Errors", typeof(Errors).Assembly)); }
        }
    }
}
