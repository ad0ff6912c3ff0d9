/*
 * Builds ExitCode values from a fixed static table that maps each ExitCodeValues number to its
 * display flag and description. The enum overload casts to int and passes the number to the
 * integer overload, so both give the same result for the same number. A number absent from the
 * table still produces an ExitCode, filled with default settings.
 */
using System.Collections.Generic;

namespace Nordazo.ExternalTasksRunner.ExitCodes
{
    public static class ExitCodesFactory
    {
        /// <summary>
        /// Keyed by int, so any integer exit number, including one outside the enum, can be looked
        /// up. SUCCESS and ERROR_WHILE_RUNNING_TASK set no Description, so their ExitCode carries a
        /// null description and a false display flag.
        /// </summary>
        private static readonly Dictionary<int, ExitCodeConfig> ExitCodesConfig = new Dictionary<int, ExitCodeConfig>
        {
            {
                (int) ExitCodeValues.SUCCESS, new ExitCodeConfig()
                {
                    DisplayErrorMessage = false
                }
            },
            {
                (int) ExitCodeValues.EXCEPTION, new ExitCodeConfig()
                {
                    DisplayErrorMessage = true,
                    Description = "W aplicakcji pojawił się nieobsługiwany wyjątek."
                }
            },
            {
                (int) ExitCodeValues.UNDEFINED_OPERATION, new ExitCodeConfig()
                {
                    DisplayErrorMessage = true,
                    Description = "Brak zdefiniowanej obsługi operacji do wykonania."
                }
            },
            {
                (int) ExitCodeValues.ERROR_PARSING_PARAMETERS, new ExitCodeConfig()
                {
                    DisplayErrorMessage = true,
                    Description = "Nie udało się zinterpretować przekazanych parametrów wykonania zadania."
                }
            },
            {
                (int) ExitCodeValues.ERROR_WHILE_RUNNING_TASK, new ExitCodeConfig()
                {
                    DisplayErrorMessage = false
                }
            },
            {
                (int) ExitCodeValues.ERROR_DATABASE_VERSION, new ExitCodeConfig()
                {
                    DisplayErrorMessage = true,
                    Description = "Nieodpowiednia wersja bazy danych. Wymagana aktualizacja programu lub bazy danych."
                }
            },
            {
                (int) ExitCodeValues.UNKNOWN_STATE, new ExitCodeConfig()
                {
                    DisplayErrorMessage = true,
                    Description = "Program zakończył pracę w niekontrolowany sposób."
                }
            }
        };

        public static ExitCode GetExitCode(int exitCodeValue)
        {
            // Defaults for numbers missing from the table: show a message with a null description,
            // so 42 yields (42, true, null).
            bool displayErrorMessage = true;
            string description = null;

            // A matching entry overrides both defaults with its own flag and description; a
            // missing entry keeps the defaults above.
            if (ExitCodesConfig.ContainsKey(exitCodeValue))
            {
                var exitCodeConfig = ExitCodesConfig[exitCodeValue];
                displayErrorMessage = exitCodeConfig.DisplayErrorMessage;
                description = exitCodeConfig.Description;
            }

            return new ExitCode(exitCodeValue, displayErrorMessage, description);
        }

        public static ExitCode GetExitCode(ExitCodeValues exitCodeValue)
        {
            // The cast gives the enum's underlying number, so UNKNOWN_STATE becomes 6.
            return GetExitCode((int) exitCodeValue);
        }
    }
}
