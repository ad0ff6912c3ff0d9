/*
 * Runs one xml conversion inside a modeless message window, then ends the process with an exit
 * code for the outcome. Execute gets a new temporary directory from ComputeDirectoryPath, calls
 * DeleteDirectory, and stores an async conversion action in the message parameters. That action
 * writes its log into the window's text block and, when no error was logged, copies the result
 * file to the destination. Closing the window cancels the conversion through a shared token. After
 * ShowDialog returns, the logger's error flag and the existence of the result file decide the exit
 * code.
 */
using System;
using System.Windows.Controls;
using System.IO;
using System.Threading;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;
using DrukProject.ElectronicFinancialStatements.Enums;
using PelraVia.General.Tools.XmlConverter;
using Nordazo.ExternalTasksRunner;
using Nordazo.ExternalTasksRunner.ExitCodes;
using WzoryDrukowUstawienia;
using FileLockerProject;
using CommandLineOptions;
using FolderCleaning;
using FinancialStatementTexts = PelraVia.FinancialStatement.Texts.ConvertXmlIntoNordazoTexts;
using GeneralTexts = PelraVia.General.Texts.ConvertXmlIntoNordazoTexts;

namespace XmlConversionRunner
{
    /// <summary>
    /// Task for converting xml files into Nordazo one (xml)
    /// </summary>
    internal abstract class ExportTaskBase : CleanupTaskBase
    {
        /// <summary>
        /// Constructor for the ExportTaskBase class
        /// </summary>
        protected ExportTaskBase(XmlIntoNordazoConverter converter) : base()
        {
            this.converter = converter;
        }

        /// <summary>
        /// Converts the source xml file while showing progress in a message window
        /// and shuts the application down with the result exit code.
        /// </summary>
        /// <param name="options">Run options</param>
        public override void Execute(RunOptions options)
        {
            string tempPath = ComputeDirectoryPath();
            // Starts empty so that, if the action never assigns a result path, File.Exists returns
            // false after the dialog and the run ends with the error exit code.
            string xmlFilePath = String.Empty;
            DeleteDirectory();

            // The action reads this variable through its closure and closes the window only if it
            // has been assigned by the time conversion succeeds.
            MessageWindow messageWindow = null;
            MessageParameters messageParameters = null;
            TextBlockStatusLogger logger = null;

            //Creation of message window and parameters
            TextBlock messageWindowTextBlock = MessageCore.GenerateTextBlock(true);
            messageParameters = new MessageParameters
            {
                OwnerWindow = null,
                WindowType = WindowType.Modeless,
                Title = FinancialStatementTexts.ConversionWindowTitle,
                MessageContent = messageWindowTextBlock,
                AutoScrollMessageField = true
            };

            logger = new TextBlockStatusLogger(messageWindowTextBlock);
            // Shared by the converter call and the window's Closed handler, so closing the window
            // cancels a conversion still in progress.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            //Converting, unlocking and copying the result file
            messageParameters.ActionToPerform = new Action(async () =>
            {
                // The lambda is async void once wrapped in Action, so its exceptions cannot reach
                // the caller and must be caught here.
                try
                {
                    string resultFileSystemName = await converter.Convert(
                        options.SourceFilePath,
                        (TypeOfCalculationsUnit)options.FinStatCalcUnit,
                        tempPath,
                        options.FilePathToDownload,
                        logger,
                        cancellationTokenSource.Token,
                        new Version(options.ApplicationVersion)
                    );

                    xmlFilePath = resultFileSystemName;
                    // The file is copied only when no error was logged and the file exists; it is
                    // unlocked through FileLocker before the copy, and any existing destination
                    // file is overwritten.
                    if (!logger.ThereWasError && File.Exists(xmlFilePath))
                    {
                        //Unlocking file
                        FileLocker.Instancja.UnlockFileStream(xmlFilePath);
                        File.Copy(xmlFilePath, options.DestinationFilePath, true);
                    }

                    // Both the success path and the catch path set this back to true, so the
                    // window can be closed once the conversion has ended either way.
                    messageParameters.AllowToClose = true;
                }
                catch (Exception ex)
                {
                    //Handling exceptions from above
                    messageParameters.AllowToClose = true;
                    logger.Log(false, ex.Message);
                }

                //Informing user about the result
                if (logger.ThereWasError)
                {
                    logger.LogSummaryMessage(false, GeneralTexts.ErrorSummaryAfterConvertingXmlFile);
                }
                else
                {
                    // On success the window closes itself, while on error it stays open showing
                    // the summary until the user closes it.
                    logger.LogSummaryMessage(true, GeneralTexts.ConversionSuccessfullyCompleted);
                    if (messageWindow != null)
                    {
                        messageWindow.Close();
                    }
                }
            });

            messageWindow = new MessageWindow(messageParameters);
            messageWindow.Closed += (s, p) =>
            {
                cancellationTokenSource.Cancel();
            };
            // Keeps the window from being closed while the conversion runs; the action later sets
            // it back to true.
            messageParameters.AllowToClose = false;

            try
            {
                //Converting
                messageWindow.ShowDialog();
                // A missing result file counts as failure even when no error was logged.
                if (logger.ThereWasError || !File.Exists(xmlFilePath))
                {
                    //Exit code for error
                    App.ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.ERROR_WHILE_RUNNING_TASK));
                }
                else
                {
                    //Exit code for success
                    App.ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.SUCCESS));
                }
            }
            catch (Exception ex)
            {
                //Handling exceptions from above
                messageParameters.AllowToClose = true;
                // Errors from showing the window are written to the window's text block, and the
                // process exits with the error code.
                logger.Log(false, ex.Message);
                App.ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.ERROR_WHILE_RUNNING_TASK));
            }
        }

        protected override string ComputeDirectoryPath()
        {
            // Builds a path of the form settings temp folder, then "Nordazo", then a new GUID, so
            // each run gets a distinct directory; the stored value is read back and returned.
            SetDirectoryPath(Path.Combine(
                Ustawienia.SciezkaTymczasowa,
                "Nordazo",
                Guid.NewGuid().ToString()
            ));

            return ReadDirectoryPath();
        }

        /// <summary>
        /// Supplied by the subclass through the constructor and used once per Execute call.
        /// </summary>
        private readonly XmlIntoNordazoConverter converter;
    }
}
