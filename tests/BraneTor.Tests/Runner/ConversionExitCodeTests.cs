using Nordazo.ExternalTasksRunner.ExitCodes;
using Xunit;

namespace BraneTor.Tests.Runner
{
    /// <summary>
    /// The caller (003 ConversionManager.GetConversionStatus) reads the runner's exit code through
    /// ExitCodesFactory; ConversionManager itself names a WPF Window, so Mono cannot load it.
    /// </summary>
    public class ConversionExitCodeTests
    {
        [Fact]
        public void RunnersExitCodesAreMappedToMessagesForTheCaller()
        {
            // 0 needs no message.
            ExitCode success = ExitCodesFactory.GetExitCode(0);
            ExitCode badArguments = ExitCodesFactory.GetExitCode(ExitCodeValues.ERROR_PARSING_PARAMETERS);
            // 4 is mapped but shows no message.
            ExitCode taskFailed = ExitCodesFactory.GetExitCode(4);
            // 9 has no mapping: it still asks for a message but has a null description, which the
            // caller must handle.
            ExitCode unknown = ExitCodesFactory.GetExitCode(9);

            Assert.False(success.DisplayErrorMessage);
            Assert.Equal(3, badArguments.ExitCodeValue);
            Assert.True(badArguments.DisplayErrorMessage);
            Assert.Equal("Nie udało się zinterpretować przekazanych parametrów wykonania zadania.", badArguments.Description);
            Assert.False(taskFailed.DisplayErrorMessage);
            Assert.True(ExitCodesFactory.GetExitCode(ExitCodeValues.UNDEFINED_OPERATION).DisplayErrorMessage);
            Assert.True(unknown.DisplayErrorMessage);
            Assert.Null(unknown.Description);
        }
    }
}
