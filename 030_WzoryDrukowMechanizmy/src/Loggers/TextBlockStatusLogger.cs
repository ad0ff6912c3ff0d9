/*
 * Appends operation status messages to a single WPF TextBlock. Each entry is the message joined
 * with its details, coloured green for success or red for failure, and separated from earlier
 * entries. Summary messages appear in bold. A failed status latches ThereWasError to true.
 * Appending goes through Dispatcher.Invoke, which blocks until the UI thread has run it.
 */
using StatusOperacji.Interfaces;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WzoryDrukowMechanizmy.Loggers
{
    public class TextBlockStatusLogger : IStatusLoggerWithSummary
    {
        readonly TextBlock TextBlock;

        readonly string NewLineFormatted = $"{Environment.NewLine}- {Environment.NewLine}";

        readonly Brush FaultForegroundBrush;
        readonly Brush ValidForegroundBrush;

        public bool ThereWasError { get; private set; } = false;

        public TextBlockStatusLogger(TextBlock textBlock)
        {
            TextBlock = textBlock;

            FaultForegroundBrush = new SolidColorBrush(Colors.Red);
            ValidForegroundBrush = new SolidColorBrush(Colors.Green);
        }

        public void Log(bool status, string message)
        {
            Log(status, message, string.Empty);
        }
        public void Log(bool status, string message, string details)
        {
            WriteMessage(status, message, details, false);
        }

        public void LogSummaryMessage(bool status, string message)
        {
            WriteMessage(status, message, string.Empty, true);
        }

        private void WriteMessage(bool executionStatus, string message, string details, bool isSummaryMessage)
        {
            if (!executionStatus)
            {
                // Recorded before the empty check, so a failed status with no text still counts as
                // an error.
                ThereWasError = true;
            }

            // For example, message "Done" and details "3 rows" become two lines. If both are
            // empty, the trimmed result is empty and the method returns without touching the UI.
            message = string.Join(Environment.NewLine, message, details).Trim();

            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            TextBlock.Dispatcher.Invoke(new Action(() =>
            {
                // The separator is only prefixed when the block already holds an entry, so the
                // first entry starts at the top.
                var changeLineRequested = TextBlock.Inlines.Any();

                var detailsLine = $"{(changeLineRequested ? NewLineFormatted : string.Empty)}{message}";

                Run run = new Run(detailsLine)
                {
                    Foreground = executionStatus ? ValidForegroundBrush : FaultForegroundBrush
                };

                // The cast to Inline lets both branches of the conditional share one type for Add.
                TextBlock.Inlines.Add(isSummaryMessage ? new Bold(run) : (Inline)run);
            }));
        }
    }
}
