/*
 * Converts a JPK XML file by first finding, inside a blocked modal message window, the one online
 * program-version file that matches the XML's header, then starting an external conversion process
 * for it and waiting for that process to finish. The work in the window runs as a chain: the
 * header is parsed from the XML, its four identifying fields are sent to the files-information
 * getter, and the returned list must hold exactly one entry. Each step writes progress or errors
 * to a text block shown in the window. A null from any step ends the chain, and RunConversion then
 * returns without starting a process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PelraVia.General.Tools.ConversionManager;
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.FilesInformationGetter;
using PelraVia.General.XmlStructure;
using PelraVia.Jpk.Tools.FilesInformationGetter;
using PelraVia.Jpk.Tools.XmlParser;
using PelraVia.Jpk.Texts;
using WzoryDrukowMechanizmy.Loggers;
using WzoryDrukowWebService.DrukiWebService;
using StatusOperacji.Interfaces;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;

namespace PelraVia.Jpk.Tools.ConversionManager
{
    public class JpkConversionManager : PelraVia.General.Tools.ConversionManager.ConversionManager
    {
        public JpkConversionManager(int applicationId, Version applicationVersion, string applicationName, string appPathToRunConversion)
            : base(applicationId, applicationVersion, applicationName, appPathToRunConversion)
        {
        }

        public override ConversionStatus RunConversion(string sourceXmlFilePath, string destinationFilePath, NordazoDrukiPortType nordazoDrukiWsClient, Window parentWindow)
        {
            // One getter per call, built on the supplied web-service client and passed down to the
            // lookup step.
            JpkFilesInformationGetter filesInformationGetter = new JpkFilesInformationGetter(nordazoDrukiWsClient);

            OnlineFileInfo jpkVersionFileInformation = GetJpkVersionFileInformation(sourceXmlFilePath, filesInformationGetter, parentWindow);

            // Null means the header could not be read, the lookup failed, or zero or several files
            // matched; the reason was already logged in the window.
            if (jpkVersionFileInformation == null)
            {
                return new ConversionStatus(false, false);
            }

            string commandLineArguments = PrepareCommandLineArgumentsForConversionProcess(MainVersionExecutablePath, sourceXmlFilePath, destinationFilePath, jpkVersionFileInformation);
            Process conversionProcess = CreateProcess(commandLineArguments);

            conversionProcess.Start();
            conversionProcess.WaitForExit();

            // The exit code and destination path are both passed on so the base class can judge
            // the outcome.
            return GetConversionStatus(conversionProcess.ExitCode, destinationFilePath);
        }

        private OnlineFileInfo GetJpkVersionFileInformation(string sourceXmlFilePath, IJpkFilesInformationGetter jpkFilesInformationGetter, Window parentWindow)
        {
            // Assigned from inside the window's action lambda and read only after ShowDialog
            // returns, so the value crosses the modal loop through this captured local.
            OnlineFileInfo result = null;

            TextBlock modalWindowContent = WPFMessages.Entities.MessageCore.GenerateTextBlock(true);

            // Every step logs through this logger, so its messages appear in the window's content
            // block.
            TextBlockStatusLogger messageLogger = new TextBlockStatusLogger(modalWindowContent);

            MessageParameters messageParameters = new MessageParameters()
            {
                OwnerWindow = parentWindow,

                WindowType = WindowType.Blocked,

                Title = ConvertXmlIntoNordazoTexts.ConversionWindowTitle,

                MessageContent = modalWindowContent,

                AutoScrollMessageField = true,
                AllowToClose = false
            };

            MessageWindow messageWindow = new MessageWindow(messageParameters);

            // Set after the window is constructed; the lambda closes over both messageParameters
            // and messageWindow.
            messageParameters.ActionToPerform = async () =>
            {
                try
                {
                    // Awaiting here returns control to whoever invoked the action before the
                    // parsing and lookup below run.
                    await TaskEx.Delay(1);

                    Deklaracja jpkInformation = GetJpkInformation(sourceXmlFilePath, messageLogger);

                    if (jpkInformation == null)
                    {
                        return;
                    }

                    OnlineFilesInfo jpkFilesInformationResult = GetJpkFilesInformation(jpkInformation, jpkFilesInformationGetter, messageLogger);

                    if (jpkFilesInformationResult == null)
                    {
                        return;
                    }

                    result = GetCorrectProgramVersionFile(jpkFilesInformationResult, messageLogger);

                    // The window is closed only on success; on any failure it stays open with the
                    // logged messages, and the finally block lets the user close it.
                    if (result != null)
                    {
                        messageParameters.AllowToClose = true;

                        messageWindow.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from parsing or the lookup are shown as a failed log entry
                    // instead of propagating, leaving result null.
                    messageLogger.Log(false, ex.Message);
                }
                finally
                {
                    messageParameters.AllowToClose = true;
                }
            };
            try
            {
                messageWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                // If showing the dialog throws, closing is re-enabled and the error is logged;
                // result keeps whatever value it held.
                messageParameters.AllowToClose = true;

                messageLogger.Log(false, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// The runner's JPK operation name, a hidden string like the financial statement's: a
        /// placeholder.
        /// </summary>
        private static string MainVersionExecutablePath => "#" + nameof(MainVersionExecutablePath);

        private OnlineFileInfo GetCorrectProgramVersionFile(OnlineFilesInfo onlineFilesInfo, IStatusLoggerWithSummary statusLogger)
        {
            // Both a null info object and a null Files collection count as zero versions.
            int numberOfVersion = onlineFilesInfo?.Files?.Count ?? 0;

            if (numberOfVersion == 0)
            {
                statusLogger.Log(false, GetNoOnlineFilesMessage());

                return null;
            }

            // Exactly one match is required: for example, 1 file returns that file, while 0 or 3
            // files log a message and return null.
            if (numberOfVersion == 1)
            {
                return onlineFilesInfo.Files.First();
            }

            statusLogger.Log(false, GetTooManyOnlineFilesMessage());

            return null;
        }

        private Deklaracja GetJpkInformation(string sourceXmlFilePath, IStatusLoggerWithSummary statusLogger)
        {
            statusLogger.Log(true, ConvertXmlIntoNordazoTexts.GettingInfoAboutJpkFromXmlFile);

            Deklaracja result;

            JpkXmlParser xmlParser = new JpkXmlParser();

            // The file is loaded before GetJpkInfo is asked for the declaration data.
            xmlParser.LoadXml(sourceXmlFilePath);

            result = xmlParser.GetJpkInfo();

            if(result == null)
            {
                statusLogger.Log(false, ConvertXmlIntoNordazoTexts.ErrorWhileGettingJpkInfoFromXmlFile);

                return null;
            }

            // The header is needed later for the form code, system code, variant and schema
            // version, so a declaration without one is rejected here with the same message.
            if (result.Naglowek == null)
            {
                statusLogger.Log(false, ConvertXmlIntoNordazoTexts.ErrorWhileGettingJpkInfoFromXmlFile);

                return null;
            }

            return result;
        }

        private OnlineFilesInfo GetJpkFilesInformation(Deklaracja jpkInfo, IJpkFilesInformationGetter jpkFilesInformationGetter, IStatusLoggerWithSummary statusLogger)
        {
            statusLogger.Log(true, ConvertXmlIntoNordazoTexts.GettingInfoAboutJpkOnlineFile);

            OnlineFilesInfo result = jpkFilesInformationGetter.GetFilesInformation(
                new DeclarationParams()
                {
                    KodFormularza = jpkInfo.Naglowek.KodFormularza,
                    KodSystemowy = jpkInfo.Naglowek.KodSystemowy,
                    WariantFormularza = jpkInfo.Naglowek.WariantFormularza,
                    WersjaSchemy = jpkInfo.Naglowek.WersjaSchemy
                }
                );

            if (result.Success == false)
            {
                // The getter's own message is logged alongside the fixed error text.
                statusLogger.Log(false, ConvertXmlIntoNordazoTexts.ErrorWhileGettingJpkOnlineFileInformation, result.Message);

                return null;
            }

            return result;
        }

        private string GetNoOnlineFilesMessage()
        {
            return ConvertXmlIntoNordazoTexts.NoInformationAboutJpkOnlineFiles;
        }

        private string GetTooManyOnlineFilesMessage()
        {
            return ConvertXmlIntoNordazoTexts.ToManyJpkOnlineFiles;
        }
    }
}
