/*
 * Runs an external conversion process on a financial statement XML file, after working out which
 * online file matches it. RunConversion first calls DownloadFile, which opens a modal status
 * window. The window's action parses the XML header, asks the web service for matching files, and
 * lets the user pick one when there is not exactly one. The chosen file is captured in a local
 * variable that DownloadFile returns once the dialog ends. Only when a file was chosen does
 * RunConversion start the process, wait for it and turn its exit code into a status.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PelraVia.FinancialStatement.Tools.FileDownloader;
using PelraVia.FinancialStatement.Tools.FilesInformationGetter;
using PelraVia.FinancialStatement.Tools.XmlParser;
using PelraVia.FinancialStatement.ViewModels;
using PelraVia.FinancialStatement.Views;
using PelraVia.FinancialStatement.XmlStructure;
using PelraVia.General.Tools.ConversionManager;
using StatusOperacji.Interfaces;
using WPFMessages.Enums;
using WPFMessages.Entities;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;
using WzoryDrukowWebService.DrukiWebService;
using PelraVia.FinancialStatement.Texts;

namespace PelraVia.FinancialStatement.Tools.ConversionManager
{
    public class FinancialStatementConversionManager : General.Tools.ConversionManager.ConversionManager
    {
        public FinancialStatementConversionManager(int applicationId, Version applicationVersion, string applicationName, string appPathToRunConversion) 
            : base(applicationId, applicationVersion, applicationName, appPathToRunConversion)
        {
        }

        #region Methods

        private FinancialStatementOnlineFileInfo DownloadFile(string sourceXmlFilePath, IFinancialStatementFilesInformationGetter filesInformationGetter, Window parentWindow)
        {
            // Stays null unless the action reaches a selection, so null is how RunConversion
            // learns that parsing, the web query or the selection did not produce a file.
            FinancialStatementOnlineFileInfo selectedFile = null;
            var statusTextBlock = MessageCore.GenerateTextBlock(true);
            var logger = new TextBlockStatusLogger(statusTextBlock);
            var messageParameters = new MessageParameters();
            messageParameters.OwnerWindow = parentWindow;
            messageParameters.WindowType = WindowType.Normal;
            messageParameters.Title = ConvertXmlIntoNordazoTexts.ConversionWindowTitle;
            messageParameters.MessageContent = statusTextBlock;
            messageParameters.AutoScrollMessageField = true;
            // Keeps the user from closing the status window while the action runs; the finally
            // block below resets it, so the window becomes closable once the work ends, successful
            // or not.
            messageParameters.AllowToClose = false;
            var messageWindow = new MessageWindow(messageParameters);
            // The action is set on the same parameters object the window was built with, and it
            // closes that window itself through the captured messageWindow.
            messageParameters.ActionToPerform = async () =>
            {
                try
                {
                    try
                    {
                        // Awaiting a short delay makes the rest of the action run as a
                        // continuation, so control returns to the window before the blocking
                        // parsing and web calls below.
                        await TaskEx.Delay(1);

                        var financialStatementXml = GetFinancialStatementFromXmlFile(sourceXmlFilePath, logger);

                        // An early return leaves the window open with the logged error visible;
                        // the finally block still lets the user close it.
                        if(financialStatementXml == null)
                        {
                            return;
                        }

                        var filesInformation = DownloadFileInformationFromNordazo(financialStatementXml, filesInformationGetter, logger);

                        if(filesInformation == null)
                        {
                            return;
                        }

                        selectedFile = DisplayWindowWithPossibilityToChooseInvalidFileToDownload(filesInformation, logger, parentWindow);

                        // Only a chosen file closes the window automatically, and AllowToClose
                        // must be true first or the close would be refused; otherwise the window
                        // stays open showing the status lines.
                        if(selectedFile != null)
                        {
                            messageParameters.AllowToClose = true;
                            messageWindow.Close();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures inside the action become a failed status line in the window
                        // rather than escaping the async lambda.
                        logger.Log(false, exc.Message);
                    }
                }
                finally
                {
                    messageParameters.AllowToClose = true;
                }
            };

            try
            {
                // ShowDialog blocks until the window closes, so selectedFile is read only after
                // the action finished or the user closed the window.
                messageWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                messageParameters.AllowToClose = true;
                logger.Log(false, ex.Message);
            }

            return selectedFile;
        }

        public override ConversionStatus RunConversion(string sourceXmlFilePath, string destinationFilePath, NordazoDrukiPortType nordazoDrukiWsClient,
            Window parentWindow)
        {
            var filesInformationGetter = new FinancialStatementFilesInformationGetter(nordazoDrukiWsClient);
            var fileInfo = DownloadFile(sourceXmlFilePath, filesInformationGetter, parentWindow);

            // No process is started when no file was obtained.
            if(fileInfo == null)
            {
                return new ConversionStatus(false, false);
            }

            // The command line combines a string decrypted from resources at run time, the source
            // and destination paths, and the chosen online file.
            var convertionProcess = CreateProcess(PrepareCommandLineArgumentsForConversionProcess(ResourceAccess.ResourceBootstrap.DecryptString(7048), sourceXmlFilePath, destinationFilePath, fileInfo));

            convertionProcess.Start();
            // Blocks the calling thread until the process ends; the exit code and the destination
            // path then decide the returned status.
            convertionProcess.WaitForExit();

            return GetConversionStatus(convertionProcess.ExitCode, destinationFilePath);
        }

        private FinancialStatementOnlineFilesInfo DownloadFileInformationFromNordazo(Sprawozdanie financialStatementXml, IFinancialStatementFilesInformationGetter filesInformationGetter, IStatusLoggerWithSummary logger)
        {
            logger.Log(true, ConvertXmlIntoNordazoTexts.GettingInfoAboutFinancialStatementFile);
            // The header fields and the column count of the parsed statement are the keys the
            // service uses to find matching files.
            var filesInformation = filesInformationGetter.GetFilesInformation(new FinancialStatementParams()
            {
                KodFormularza = financialStatementXml.Naglowek.KodFormularza,
                KodSystemowy = financialStatementXml.Naglowek.KodSystemowy,
                WariantFormularza = financialStatementXml.Naglowek.WariantFormularza,
                WersjaSchemy = financialStatementXml.Naglowek.WersjaSchemy,
                LiczbaKolumn =  financialStatementXml.LiczbaKolumn
            });
    
            // On failure the service's own message is logged next to the error text, and null
            // tells DownloadFile to stop.
            if(!filesInformation.Success)
            {
                logger.Log(false, ConvertXmlIntoNordazoTexts.ErrorWhileGettingFinancialStatementFileInformation, filesInformation.Message);
                return null;
            }

            return filesInformation;
        }

        private FinancialStatementOnlineFileInfo DisplayWindowWithPossibilityToChooseInvalidFileToDownload(FinancialStatementOnlineFilesInfo filesInformation, IStatusLoggerWithSummary logger, Window parentWindow)
        {
            // Exactly one match is taken without asking. With zero or several matches the selector
            // opens, and with zero its list is empty.
            if(filesInformation.Files.Count != 1)
            {
                var viewModel = CreateWindowViewModel(CreateFileSelectorViewModel(filesInformation?.Files));

                var window = new FinancialStatementNordazoFileSelectorWindow(viewModel) { Owner = parentWindow };

                // ShowDialog returns a nullable bool, and only true counts as acceptance; false or
                // null is treated as a cancel and logged.
                bool result = window.ShowDialog() == true;

                if (result)
                {
                    var chosenNordazoFile = viewModel.SelectedNordazoFile;

                    // Accepting with nothing selected returns null without a log line, which
                    // leaves the status window open.
                    if (chosenNordazoFile == null)
                    {
                        return null;
                    }

                    return chosenNordazoFile.FinancialStatementFileInfo;
                }
                else
                {
                    logger.Log(false, ConvertXmlIntoNordazoTexts.UserHasCancelledSelectingFinancialStatementNordazoFile);
                    return null;
                }
            }

            return filesInformation.Files.First();
        }

        private FinancialStatementNordazoFileSelectorWindowViewModel CreateWindowViewModel(FinancialStatementNordazoFileSelectorViewModel viewModelBase)
        {
            return new FinancialStatementNordazoFileSelectorWindowViewModel(viewModelBase);
        }

        private FinancialStatementNordazoFileSelectorViewModel CreateFileSelectorViewModel(System.Collections.Generic.IEnumerable<FinancialStatementOnlineFileInfo> fileInfos)
        {
            // The list starts empty, so a null or empty input still yields a usable view model
            // with nothing to choose.
            var result = new FinancialStatementNordazoFileSelectorViewModel()
            {
                FileInfosToChoose = new System.Collections.Generic.List<FinancialStatementNordazoFileToChoose>()
            };

            if (fileInfos != null && fileInfos.Any())
            {
                foreach (var fileInfo in fileInfos)
                {
                    // Each entry starts unselected and holds a new info object that copies
                    // CalculationsUnit, FileName, FilePath and FormName from the service result.
                    result.FileInfosToChoose.Add(new FinancialStatementNordazoFileToChoose()
                    {
                        IsSelected = false,
                        FinancialStatementFileInfo = new FinancialStatementOnlineFileInfo()
                        {
                            CalculationsUnit = fileInfo.CalculationsUnit,
                            FileName = fileInfo.FileName,
                            FilePath = fileInfo.FilePath,
                            FormName = fileInfo.FormName
                        }
                    });
                }
            }

            return result;
        }

        private Sprawozdanie GetFinancialStatementFromXmlFile(string sourceXmlFilePath, IStatusLoggerWithSummary logger)
        {
            logger.Log(true, ConvertXmlIntoNordazoTexts.GettingInfoAboutFinancialStatementFromXmlFile);

            var financialStatementXmlParser = new FinancialStatementXmlParser();
            financialStatementXmlParser.LoadXml(sourceXmlFilePath);
            var financialStatementXml = financialStatementXmlParser.GetStatementInfo();

            // A null result and a missing header both count as failure, because the header
            // supplies the keys for the web query.
            if (financialStatementXml?.Naglowek == null)
            {
                logger.Log(false, ConvertXmlIntoNordazoTexts.ErrorWhileGettingFinancialStatementInfoFromXmlFile);
                return null;
            }

            return financialStatementXml;
        }

        #endregion Methods

        #region Questions

        /// <summary>
        /// Asks a Yes/No question in a 500-wide dialog without a close button, and returns true
        /// only when the user answers Yes.
        /// </summary>
        public bool DisplayQuestionWithInformationThatNotEveryDataCanBeImported(Window parentWindow)
        {
            var messageParameters = new MessageParameters();
            messageParameters.WindowType = WindowType.YesNo;
            messageParameters.Title = ResourceAccess.ResourceBootstrap.DecryptString(7120);
            messageParameters.MessageContent = new TextBlock()
            {
                Text = ConvertXmlIntoNordazoTexts.QuestionWithInformationThatNotEveryDataCanBeImported,
                TextWrapping = TextWrapping.Wrap
            };

            messageParameters.OwnerWindow = parentWindow;
            messageParameters.WindowWidth = 500;
            messageParameters.ShowCloseButton = false;

            var messageWindow = new MessageWindow(messageParameters);

            messageWindow.ShowDialog();

            // A dialog closed without an answer has no Response, which is treated the same as No.
            if (messageWindow.Response == null)
            {
                return false;
            }

            return messageWindow.Response.ResponseEnum == ResponseEnum.Yes;
        }

        #endregion
    }
}
