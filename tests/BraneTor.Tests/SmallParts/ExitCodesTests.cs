using Nordazo.ExternalTasksRunner.ExitCodes;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class ExitCodesTests
    {
        /// <summary>
        /// Each value maps to its own int, a flag for showing a message, and an exact text. SUCCESS
        /// and ERROR_WHILE_RUNNING_TASK show nothing and have no description.
        /// </summary>
        [Theory]
        [InlineData(ExitCodeValues.SUCCESS, false, null)]
        [InlineData(ExitCodeValues.EXCEPTION, true, "W aplicakcji pojawił się nieobsługiwany wyjątek.")]
        [InlineData(ExitCodeValues.UNDEFINED_OPERATION, true, "Brak zdefiniowanej obsługi operacji do wykonania.")]
        [InlineData(ExitCodeValues.ERROR_PARSING_PARAMETERS, true, "Nie udało się zinterpretować przekazanych parametrów wykonania zadania.")]
        [InlineData(ExitCodeValues.ERROR_WHILE_RUNNING_TASK, false, null)]
        [InlineData(ExitCodeValues.ERROR_DATABASE_VERSION, true, "Nieodpowiednia wersja bazy danych. Wymagana aktualizacja programu lub bazy danych.")]
        [InlineData(ExitCodeValues.UNKNOWN_STATE, true, "Program zakończył pracę w niekontrolowany sposób.")]
        public void EachExitCodeHasItsValueAndMessage(ExitCodeValues value, bool displayErrorMessage, string description)
        {
            var exitCode = ExitCodesFactory.GetExitCode(value);

            Assert.Equal((int)value, exitCode.ExitCodeValue);
            Assert.Equal(displayErrorMessage, exitCode.DisplayErrorMessage);
            Assert.Equal(description, exitCode.Description);
        }

        [Fact]
        public void UnknownExitCodeShowsMessageWithoutDescription()
        {
            // -1 matches no defined value. The code is kept as given, a message is shown, and the
            // description is null.
            var exitCode = ExitCodesFactory.GetExitCode(-1);

            Assert.Equal(-1, exitCode.ExitCodeValue);
            Assert.True(exitCode.DisplayErrorMessage);
            Assert.Null(exitCode.Description);
        }
    }
}
