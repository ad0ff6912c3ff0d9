/*
 * Named exit code numbers; ExitCodesFactory keys its settings table by their integer values.
 */
namespace Nordazo.ExternalTasksRunner.ExitCodes
{
    public enum ExitCodeValues
    {
        SUCCESS = 0,
        EXCEPTION = 1,
        UNDEFINED_OPERATION = 2,
        ERROR_PARSING_PARAMETERS = 3,
        ERROR_WHILE_RUNNING_TASK = 4,
        ERROR_DATABASE_VERSION = 5,
        UNKNOWN_STATE = 6
    }
}
