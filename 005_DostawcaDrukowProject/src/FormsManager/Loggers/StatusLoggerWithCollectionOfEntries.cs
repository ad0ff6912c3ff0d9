/*
 * Collects status messages in memory as LogEntry objects and reports whether any of them failed.
 * Each Log call appends one entry, and summary messages are stored the same way. The error flag
 * and the error view are computed from the list each time they are read.
 */
#region Using

using System.Collections.Generic;
using System.Linq;

#endregion Using

namespace DostawcaDrukowProject.FormsManager.Loggers
{
    public class StatusLoggerWithCollectionOfEntries : StatusOperacji.Interfaces.IStatusLoggerWithSummary
    {
        /// <summary>
        /// True when at least one stored entry has Status false, so an empty logger reports false.
        /// </summary>
        public bool ThereWasError
        {
            get
            {
                return _listOfMessages.Any(x => !x.Status);
            }
        }

        public StatusLoggerWithCollectionOfEntries()
        {
            _listOfMessages = new List<LogEntry>();
        }

        /// <summary>
        /// Details is stored as an empty string rather than null.
        /// </summary>
        public void Log(bool status, string message)
        {
            Log(status, message, string.Empty);
        }

        public void Log(bool status, string message, string details)
        {
            _listOfMessages.Add(new LogEntry() { Status = status, Message = message, Details = details });
        }

        /// <summary>
        /// Stored like any other entry, so a failing summary also makes ThereWasError true.
        /// </summary>
        public void LogSummaryMessage(bool status, string message)
        {
            Log(status, message, string.Empty);
        }

        /// <summary>
        /// The Where query is deferred, so enumerating the result later also reflects entries added
        /// or cleared after this call.
        /// </summary>
        public IEnumerable<LogEntry> GetErrors()
        {
            return _listOfMessages.Where(x => !x.Status);
        }

        public void ClearLogger()
        {
            if (_listOfMessages != null)
            {
                _listOfMessages.Clear();
            }
        }

        #region Private Fields

        private readonly List<LogEntry> _listOfMessages;

        #endregion Private Fields
    }
}
