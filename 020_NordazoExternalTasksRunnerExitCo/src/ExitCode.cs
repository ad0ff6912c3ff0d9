/*
 * Value type pairing an exit code number with an error-message display flag and a description.
 */
namespace Nordazo.ExternalTasksRunner.ExitCodes
{
    public struct ExitCode
    {
        public int ExitCodeValue { get; set; }

        public bool DisplayErrorMessage { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Internal constructor; ExitCodesFactory.GetExitCode calls it to build each instance it
        /// returns.
        /// </summary>
        internal ExitCode(int exitCodeValue, bool displayErrorMessage, string description)
        {
            ExitCodeValue = exitCodeValue;
            DisplayErrorMessage = displayErrorMessage;
            Description = description;
        }
    }
}
