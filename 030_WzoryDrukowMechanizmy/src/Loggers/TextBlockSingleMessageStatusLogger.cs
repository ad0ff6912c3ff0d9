/*
 * Reports operation status into two WPF TextBlocks. The main block shows only the latest non-empty
 * message, in green for success or red for failure. The details block accumulates every message,
 * joined with its details, as coloured runs, and shows summary messages in bold. Any failed status
 * sets ThereWasError, which then stays true. Each UI change goes through the block's
 * Dispatcher.Invoke, so the call blocks until the UI thread has applied it.
 */
using StatusOperacji.Interfaces;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WzoryDrukowMechanizmy.Loggers
{
    public class TextBlockSingleMessageStatusLogger : IStatusLoggerWithSummary
    {
        /// <summary>
        /// Separator placed before every details entry except the first, giving a line holding "- "
        /// between entries.
        /// </summary>
        readonly string NewLineFormatted = $"{Environment.NewLine}- {Environment.NewLine}";

        readonly TextBlock LogTextBlock;
        readonly TextBlock DetailsTextBlock;

        readonly Brush FaultForegroundBrush;
        readonly Brush ValidForegroundBrush;

        /// <summary>
        /// Latches to true on the first failed status; nothing in this class resets it.
        /// </summary>
        public bool ThereWasError { get; private set; } = false;

        public TextBlockSingleMessageStatusLogger(TextBlock textBlockForMainLog, TextBlock textBlockForDetails)
        {
            LogTextBlock = textBlockForMainLog;
            DetailsTextBlock = textBlockForDetails;

            FaultForegroundBrush = new SolidColorBrush(Colors.Red);
            ValidForegroundBrush = new SolidColorBrush(Colors.Green);
        }

        public void Log(bool status, string message)
        {
            WriteMessage(status, message, string.Empty, false);
        }
        public void Log(bool status, string message, string details)
        {
            WriteMessage(status, message, details, false);
        }

        public void LogSummaryMessage(bool status, string message)
        {
            WriteMessage(status, message, string.Empty, true);
        }

        private void WriteMessage (bool executionStatus, string message, string details, bool isSummaryMessage)
        {
            // The flag is set even when message and details are both empty and nothing is
            // displayed.
            if (!executionStatus)
            {
                ThereWasError = true;
            }

            // An empty message leaves the main block's previous text and colour untouched, even
            // when details are present.
            if (!string.IsNullOrEmpty(message))
            {
                LogTextBlock.Dispatcher.Invoke(new Action(() =>
                {
                    LogTextBlock.Foreground = executionStatus ? ValidForegroundBrush : FaultForegroundBrush;

                    LogTextBlock.Text = message;
                }));
            }

            // For example, message "Saved" with empty details joins to "Saved" plus a newline, and
            // Trim reduces it to "Saved". If both are empty, the result is empty and nothing is
            // added to the details block.
            message = string.Join(Environment.NewLine, message, details).Trim();

            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            DetailsTextBlock.Dispatcher.Invoke(new Action(() =>
            {
                Run run;

                // Any existing inline means an earlier entry is present, so this entry needs the
                // separator in front of it.
                var changeLineRequested = DetailsTextBlock.Inlines.Any();

                var detailsLine = $"{(changeLineRequested ? NewLineFormatted : string.Empty)}{message}";

                if (executionStatus)
                {
                    run = new Run(detailsLine)
                    {
                        Foreground = ValidForegroundBrush
                    };
                }
                else
                {
                    run = new Run(detailsLine)
                    {
                        Foreground = FaultForegroundBrush
                    };
                }

                // Summary entries are wrapped in Bold so they stand out from the ordinary runs.
                if (isSummaryMessage)
                {
                    DetailsTextBlock.Inlines.Add(new Bold(run));
                }
                else
                {
                    DetailsTextBlock.Inlines.Add(run);
                }
            }));
        }
    }
}
