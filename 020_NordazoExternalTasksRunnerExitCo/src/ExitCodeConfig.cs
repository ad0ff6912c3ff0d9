/*
 * Per-code settings that ExitCodesFactory copies into each ExitCode it builds.
 */
namespace Nordazo.ExternalTasksRunner.ExitCodes
{
    internal class ExitCodeConfig
    {
        public bool DisplayErrorMessage { get; set; }
        public string Description { get; set; }
    }
}
