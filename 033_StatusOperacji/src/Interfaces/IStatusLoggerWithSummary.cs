namespace StatusOperacji.Interfaces
{
    /// <summary>
    /// Collects the entries of a longer operation and its summary; a failed entry marks the whole run.
    /// </summary>
    public interface IStatusLoggerWithSummary
    {
        bool ThereWasError { get; }

        void Log(bool status, string message);

        void Log(bool status, string message, string details);

        void LogSummaryMessage(bool status, string message);
    }
}
