using StatusOperacji.Interfaces;

namespace StatusOperacji
{
    /// <summary>
    /// A logger for callers that want no log: entries are dropped, only a failure is remembered.
    /// </summary>
    public class EmptyStatusLoggerWithSummary : IStatusLoggerWithSummary
    {
        public bool ThereWasError { get; private set; }

        public void Log(bool status, string message)
        {
            Log(status, message, string.Empty);
        }

        public void Log(bool status, string message, string details)
        {
            if (!status)
            {
                ThereWasError = true;
            }
        }

        public void LogSummaryMessage(bool status, string message)
        {
            Log(status, message, string.Empty);
        }
    }
}
