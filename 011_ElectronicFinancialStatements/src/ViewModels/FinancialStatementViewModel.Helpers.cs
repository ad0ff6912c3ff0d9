/*
 * Gathers small internal static wrappers around file system calls, string and XML helpers, event
 * subscriptions, the steps manager, settings, generators, status managers and localized texts for
 * this view model. Each method does exactly one thing: it reads a property, makes a single
 * framework or manager call, or returns one resource text. Arguments pass through unchanged, and
 * the callee's result or exception comes back as is. None of the methods keep state or check their
 * arguments, so null input, missing paths and failing I/O behave exactly as in the called API.
 * Each is marked NoInlining, so the JIT keeps it as a separate call instead of merging its body
 * into callers.
 */
using BazaKontrahentowProject.Entities;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using ElectronicFinancialStatements.ViewModels.SignaturesAdditionalInfo;
using ExceptionExtensionProject;
using Nordazo.XmlTools;
using Nordazo.XmlTools.Signatures;
using StatusOperacji;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using WzoryDrukowUstawienia;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        #region Paths and files

        /// <summary>
        /// Returns the temporary path setting as it is stored and does not check that the directory
        /// exists. CheckIfDirectoryExists and CreateDirectoryAtPath below can test for it and
        /// create it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetTemporaryDirectoryPath()
        {
            return Ustawienia.SciezkaTymczasowa;
        }

        /// <summary>
        /// Path.Combine inserts a separator only when one is needed, so ("tmp", "a.xml") gives
        /// "tmp\a.xml" on Windows. If second is a rooted path, first is dropped and second is
        /// returned on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string CombinePaths(string first, string second)
        {
            return Path.Combine(first, second);
        }

        /// <summary>
        /// Directory.Exists returns false instead of throwing for a null, invalid or inaccessible
        /// path, so false does not prove that the directory is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfDirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// CreateDirectory also creates every missing parent directory. If the directory already
        /// exists, it returns that directory's info without raising an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DirectoryInfo CreateDirectoryAtPath(string path)
        {
            return Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Reads the package file held by the statement file. A null statementFile throws
        /// NullReferenceException here, and a null File value is returned as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PackageFile GetStatementFileInfo(FinancialStatementFile statementFile)
        {
            return statementFile.File;
        }

        /// <summary>
        /// WriteAllText creates the file or overwrites it completely. The target directory must
        /// already exist, or DirectoryNotFoundException is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTextToFile(string path, string content)
        {
            File.WriteAllText(path, content);
        }

        /// <summary>
        /// The one-argument Delete removes only an empty directory and throws IOException when
        /// files or subdirectories remain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryAtPath(string path)
        {
            Directory.Delete(path);
        }

        /// <summary>
        /// With recursive set to true, the contents are deleted first. With false, this behaves
        /// like the one-argument overload above and fails on a non-empty directory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryAtPath(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        /// <summary>
        /// The path comes entirely from the files manager, and nothing here checks that the file
        /// exists at that path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetPathToStatementFile(FilesManager filesManager, FinancialStatementFile statementFile)
        {
            return filesManager.GetPathToTheFinancialStatementFile(statementFile);
        }

        /// <summary>
        /// Hands the statement file to the files manager unchanged; the manager performs any update
        /// to the signed XML file information.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSignedXmlFileInformation(FilesManager filesManager, FinancialStatementFile statementFile)
        {
            filesManager.UpdateInformationAboutSignedXmlFile(statementFile);
        }

        /// <summary>
        /// Returns the extension setting as stored. GetFileExtension returns extensions with a
        /// leading dot, so any comparison between the two must use the same form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetXadesFileExtension()
        {
            return Ustawienia.PlikXadesRozszerzenie;
        }

        /// <summary>
        /// CheckPathExists makes the dialog refuse a path that does not exist. It must be set
        /// before the dialog is shown to have any effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogCheckPathExists(FileDialog dialog, bool checkPathExists)
        {
            dialog.CheckPathExists = checkPathExists;
        }

        /// <summary>
        /// Extension includes the leading dot, so "report.xml" gives ".xml". Only the last
        /// extension is returned, so "a.xml.xades" gives ".xades".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFileExtension(FileSystemInfo fileSystemInfo)
        {
            return fileSystemInfo.Extension;
        }

        /// <summary>
        /// FileSystemInfo caches Exists when the state is first read. After a file is created or
        /// deleted through another call, the object must be refreshed before this value is current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfFileSystemEntryExists(FileSystemInfo fileSystemInfo)
        {
            return fileSystemInfo.Exists;
        }

        /// <summary>
        /// With overwrite set to false, CopyTo throws IOException if the destination exists. The
        /// returned FileInfo describes the copy, while the source object still refers to the
        /// original.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FileInfo CopyFileTo(FileInfo file, string destination, bool overwrite)
        {
            return file.CopyTo(destination, overwrite);
        }

        /// <summary>
        /// ReadAllText loads the whole file into one string and detects the encoding from a byte
        /// order mark, using UTF-8 when none is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadTextFromFile(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Reads the package file of an additional document. A null document throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PackageFile GetAdditionalDocumentFile(Document document)
        {
            return document.File;
        }

        /// <summary>
        /// The additional document's path is resolved by the files manager, in the same way as the
        /// statement file path above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetPathToAdditionalDocument(FilesManager filesManager, Document document)
        {
            return filesManager.GetPathToTheAdditionalDocument(document);
        }

        /// <summary>
        /// The Status from the manager's size check is returned unchanged, so the caller decides
        /// what to do when the limit is exceeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status CheckEncryptedZipFileSizeOf(FilesManager filesManager, FileInfo encryptedZipFile)
        {
            return filesManager.CheckEncryptedZipFileSize(encryptedZipFile);
        }

        /// <summary>
        /// The init request content goes straight to the files manager, which writes it and reports
        /// the outcome in the returned Status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status SaveInitRequestXml(FilesManager filesManager, FinancialStatementXmlContentInfo contentInfo)
        {
            return filesManager.SaveInitRequestAsXmlFile(contentInfo);
        }

        /// <summary>
        /// Same flow as the init request save, but for the finish request XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status SaveFinishRequestXml(FilesManager filesManager, FinancialStatementXmlContentInfo contentInfo)
        {
            return filesManager.SaveFinishRequestAsXmlFile(contentInfo);
        }

        #endregion

        #region Strings and xml

        /// <summary>
        /// string.Concat treats null entries as empty, so {"a", null, "b"} gives "ab". A null array
        /// throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ConcatStrings(string[] parts)
        {
            return string.Concat(parts);
        }

        /// <summary>
        /// Replace substitutes every occurrence using ordinal matching, so ("a-b-c", "-", "_")
        /// gives "a_b_c". A null or empty oldValue throws, and a null newValue removes the matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReplaceInText(string text, string oldValue, string newValue)
        {
            return text.Replace(oldValue, newValue);
        }

        /// <summary>
        /// Uses the current culture. The result is negative, zero or positive, so equality is
        /// tested against zero. A null sorts before any string, and two nulls compare as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareTexts(string first, string second, bool ignoreCase)
        {
            return string.Compare(first, second, ignoreCase);
        }

        /// <summary>
        /// Delegates the XML check to XmlGenerator and returns its answer without parsing the text
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfTextIsXml(string text)
        {
            return XmlGenerator.CheckIfStringIsXml(text);
        }

        /// <summary>
        /// Load replaces any content the document already holds. Malformed XML throws XmlException,
        /// and a missing file throws the usual file I/O exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadXmlDocumentFrom(XmlDocument document, string path)
        {
            document.Load(path);
        }

        /// <summary>
        /// Returns the statement object XML exactly as the content info holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStatementObjectXml(FinancialStatementXmlContentInfo contentInfo)
        {
            return contentInfo.StatementObjectAsXml;
        }

        /// <summary>
        /// A non-generic enumerator starts before the first element, so MoveNext must return true
        /// before Current is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerator GetEnumeratorOf(IEnumerable collection)
        {
            return collection.GetEnumerator();
        }

        /// <summary>
        /// A null list throws NullReferenceException instead of counting as zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCountOf(List<string> list)
        {
            return list.Count;
        }

        #endregion

        #region Events

        /// <summary>
        /// Removing a handler that was never added leaves the event unchanged, so this can safely
        /// run before a subscribe on the same properties object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnsubscribeSignaturePropertiesChanged(XmlSignatureProperties properties, PropertyChangedEventHandler handler)
        {
            properties.PropertyChanged -= handler;
        }

        /// <summary>
        /// Every += adds another entry. Adding the same handler twice without removing it makes
        /// each property change call it twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeSignaturePropertiesChanged(XmlSignatureProperties properties, PropertyChangedEventHandler handler)
        {
            properties.PropertyChanged += handler;
        }

        /// <summary>
        /// The sending status handler is attached with no check for an earlier subscription, so
        /// each call adds one more invocation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeSendingStatusChanged(SendingKasPackageStatus sendingStatus, PropertyChangedEventHandler handler)
        {
            sendingStatus.PropertyChanged += handler;
        }

        /// <summary>
        /// Reads the flag that tells whether the package still has unsaved changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfThereAreChangesToSave(PackageHasChangesToSaveEventArgs eventArgs)
        {
            return eventArgs.ThereAreChangesToSave;
        }

        #endregion

        #region Algorithm steps

        /// <summary>
        /// All six flags are passed in the same order as the manager's parameters. Because every
        /// one is a bool, swapping two arguments at a call site still compiles but silently changes
        /// the decision.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfNextStepCanBeDisplayed(StepsManager stepsManager, bool xmlStatementExists, bool xmlStatementIsSigned, bool initRequesetXmlExists, bool initRequestXmlIsSigned, bool referenceNumberExists, bool upoXmlExists)
        {
            return stepsManager.CanDisplayNextStep(xmlStatementExists, xmlStatementIsSigned, initRequesetXmlExists, initRequestXmlIsSigned, referenceNumberExists, upoXmlExists);
        }

        /// <summary>
        /// Unlike the next-step check, the previous-step decision takes no flags and depends only
        /// on the manager's own state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfPreviousStepCanBeDisplayed(StepsManager stepsManager)
        {
            return stepsManager.CanDisplayPreviousStep();
        }

        /// <summary>
        /// Reads the kind of a given step, which can be combined with GetCurrentStepOf to learn
        /// where the algorithm currently stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AlgorithmSteps.Enums.StepKind GetKindOfStep(Step step)
        {
            return step.StepKind;
        }

        /// <summary>
        /// Returns the manager's current step as held, without moving between steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Step GetCurrentStepOf(StepsManager stepsManager)
        {
            return stepsManager.CurrentStep;
        }

        #endregion

        #region Dates

        /// <summary>
        /// Returns the configured minimum approval date. Callers compare against it with
        /// IsDateEarlier and IsDateLater below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetMinimalApprovalDate()
        {
            return ElectronicFinancialStatementSettings.MinimalFinancialStatementApprovalDate;
        }

        /// <summary>
        /// DateTime comparison uses only the tick count and ignores Kind. For equal dates, both
        /// IsDateEarlier and IsDateLater return false, so a date equal to the minimum passes either
        /// test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDateEarlier(DateTime first, DateTime second)
        {
            return first < second;
        }

        /// <summary>
        /// The strict counterpart of IsDateEarlier: (day 2, day 1) gives true, while (day 1, day 1)
        /// gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDateLater(DateTime first, DateTime second)
        {
            return first > second;
        }

        #endregion

        #region Documents, signatures and packages

        /// <summary>
        /// The documents manager opens the document using paths from the files manager and reports
        /// the outcome as a Status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status ViewAdditionalDocumentWith(IAdditionalDocumentsManager documentsManager, Document document, FilesManager filesManager)
        {
            return documentsManager.ViewAdditionalDocument(document, filesManager);
        }

        /// <summary>
        /// Cleanup is entirely up to the documents manager, and nothing here reports what was
        /// removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveTemporaryDocumentsFilesWith(IAdditionalDocumentsManager documentsManager)
        {
            documentsManager.RemoveTemporaryDocumentsFiles();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetErrorInfoOf(Exception exception)
        {
            // The error information is built from the exception through an extension method, as
            // text for the details of the same reporting path used by the file and generator calls.
            return exception.ErrorInfo();
        }

        /// <summary>
        /// Reads whether the user accepted the changes in the signature info dialog's view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfChangesHasBeenAccepted(AddEditSignatureInfoViewModel viewModel)
        {
            return viewModel.ChangesHasBeenAccepted;
        }

        /// <summary>
        /// Returns the signing person's name exactly as stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetNameOfSigningPerson(SigningPerson signingPerson)
        {
            return signingPerson.NameOfPerson;
        }

        /// <summary>
        /// The generator checks whether the metric content has the current structure and returns a
        /// Status, which the caller can pair with the old metric structure text below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Status CheckMetricContentStructure(FinancialStatementAdvancedGenerator generator, string metricContent)
        {
            return generator.CheckIfFinancialStatementFileMetricContentHasActualStructure(metricContent);
        }

        /// <summary>
        /// The generator fills the given init request in place for an unencrypted ZIP, so nothing
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillInitRequestForZip(FinancialStatementAdvancedGenerator generator, KasApi.ApiFiles.InitRequest.InitRequest initRequest, FinancialStatementFile statementFile)
        {
            generator.FillInitRequestForZipFile(initRequest, statementFile);
        }

        /// <summary>
        /// The encryption key, initialization vector and certificate go to the generator unchanged,
        /// and it fills the init request in place for the encrypted ZIP.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillInitRequestForEncryptedZip(FinancialStatementAdvancedGenerator generator, KasApi.ApiFiles.InitRequest.InitRequest initRequest, FinancialStatementFile statementFile, byte[] encryptionKey, byte[] initializationVector, X509Certificate2 certificate)
        {
            generator.FillInitRequestForEncryptedZipFile(initRequest, statementFile, encryptionKey, initializationVector, certificate);
        }

        /// <summary>
        /// Validation against the XSD at xsdPath is done by the generator through the supplied
        /// validator. The owner window is passed along for any dialog the generator shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfXmlContentIsValidWith(FinancialStatementXmlOnlyGenerator generator, string xmlContent, string xsdPath, string xmlNamespace, IXmlXsdValidator validator, Window owner)
        {
            return generator.CheckIfXmlContentIsValid(xmlContent, xsdPath, xmlNamespace, validator, owner);
        }

        /// <summary>
        /// Returns the assembly's file location on disk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetAssemblyLocation(Assembly assembly)
        {
            return assembly.Location;
        }

        /// <summary>
        /// GetEntryAssembly can return null when the process was started from unmanaged code, so
        /// callers that read its location must handle that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Assembly GetEntryAssemblyOfProcess()
        {
            return Assembly.GetEntryAssembly();
        }

        /// <summary>
        /// Asks the KAS configuration for the init request XSD path under the given directory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetInitRequestXsdFilePath(KasApi.Configuration.Configuration configuration, string directory)
        {
            return configuration.GetPathToInitRequestXsdSchemas(directory);
        }

        /// <summary>
        /// Writes the US ESP status value through the status manager, and GetUsEspStatus below
        /// reads it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateUsEspStatus(IManageFinancialStatementStatus statusManager, DictionaryValue value)
        {
            statusManager.DocumentUpdateUsEsp(value);
        }

        /// <summary>
        /// Returns the US ESP status value as the status manager currently holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DictionaryValue GetUsEspStatus(IManageFinancialStatementStatus statusManager)
        {
            return statusManager.DocumentGetUsEsp();
        }

        /// <summary>
        /// Returns the required signature algorithm URL from the settings, to be compared with the
        /// algorithm found in signed XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetRequiredXmlSignatureAlgorithmUrl()
        {
            return ElectronicFinancialStatementSettings.RequiredXmlSignatureAlgorithmUrl;
        }

        /// <summary>
        /// Reports whether the package already has a UPO attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIfPackageHasAttachedUpo(IGettingUpo gettingUpo)
        {
            return gettingUpo.PackageHasAttachedUpo();
        }

        /// <summary>
        /// Returns the source file name recorded for the package file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetPackageSourceFileName(PackageFile packageFile)
        {
            return packageFile.SourceFileName;
        }

        /// <summary>
        /// Process.Start can return null when no new process is started, for example when a
        /// shell-executed document opens in an application that is already running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Process StartProcessWith(ProcessStartInfo startInfo)
        {
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Closing the window raises its Closing event, which can still cancel the close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWindowOf(Window window)
        {
            window.Close();
        }

        #endregion

        #region Texts

        /// <summary>
        /// Each method in this region returns one localized text from the resources without any
        /// formatting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetImportingInitRequestFileSaveChangesBeforeText()
        {
            return Texts.ElectronicFinancialStatements.ImportingInitRequestFileSaveChangesBefore;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetImportingInitRequestSignatureImpossibleText()
        {
            return Texts.ElectronicFinancialStatements.ImportingInitRequestSignatureImpossibleBecauseToManySignaturesInExistingDocument;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetInitRequestXmlFileHasBeenExportedText()
        {
            return Texts.ElectronicFinancialStatements.InitRequestXmlFileHasBeenExported;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetEnterApprovalDateBeforeNextStepText()
        {
            return Texts.ElectronicFinancialStatements.EnterFinancialStatementApprovalDateBeforeNextStep;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSubjectEmailAddressFormatErrorText()
        {
            return Texts.ElectronicFinancialStatements.FinancialStatementSubjectEmailAddressFormatError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetAddingSignatureInfoImpossibleBecauseInitRequestExistsText()
        {
            return Texts.ElectronicFinancialStatements.AddingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetRemovingSignatureInfoImpossibleBecauseAlreadySendText()
        {
            return Texts.ElectronicFinancialStatements.RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetRemovingSignatureInfoImpossibleBecauseInitRequestExistsText()
        {
            return Texts.ElectronicFinancialStatements.RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists;
        }

        /// <summary>
        /// The ZIP-related texts cover two cases: too many files, and missing statement or metric
        /// files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetZipFileTooManyFilesText()
        {
            return Texts.ElectronicFinancialStatements.KasApiZipFileCanNotBeCreateadBecauseTooManyFiles;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetMissingFilesToCreateZipText()
        {
            return Texts.ElectronicFinancialStatements.MissingFilesToCreateZipFileWithStatementAndMetric;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetGeneralErrorWhileGeneratingMetricText()
        {
            return Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingFileMetricXml;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetPackageCantBeSendBecauseOfSignaturesErrorsText()
        {
            return Texts.ElectronicFinancialStatements.KasApiPackageCantBeSendBecauseOfFinancialStatementSignaturesErrors;
        }

        /// <summary>
        /// These pre-send texts cover an old metric file structure and a statement XML file that is
        /// too large.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetOldMetricStructureText()
        {
            return Texts.ElectronicFinancialStatements.OldStructureOfMetricFileBeforeSendingToKas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStatementXmlFileTooBigText()
        {
            return Texts.ElectronicFinancialStatements.FinancialStatementXmlFileToBigBeforeSendingToKas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFinishRequestXmlFileHasBeenCreatedText()
        {
            return Texts.ElectronicFinancialStatements.KasApiFinishRequestXmlFileHasBeenCreated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetXmlInitGeneratedContentSignedText()
        {
            return Texts.ElectronicFinancialStatements.XmlInitGeneratedContentSigned;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetXmlGeneratedContentText()
        {
            return Texts.ElectronicFinancialStatements.XmlGeneratedContent;
        }

        /// <summary>
        /// This text asks whether unsaved package data should be saved before the window closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetUnsavedDataBeforeCloseText()
        {
            return Texts.ElectronicFinancialStatements.PackageHasUnsavedDataDoYouWantToSaveBeforeCloseWindow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetGeneralErrorWhileSavingDataText()
        {
            return Texts.ElectronicFinancialStatements.GeneralErrorWhileSavingData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetWebAddressOpeningErrorText()
        {
            return Texts.ElectronicFinancialStatements.BladOtwarciaAdresuWww;
        }

        /// <summary>
        /// The statement signature removal texts give three separate reasons for refusing: null
        /// signature properties, no signatures, or a statement that was already sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStatementSignatureRemovalPropertiesNullText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromFinancialStatementIsImpossibleBecauseSignaturePropertiesAreNull;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStatementSignatureRemovalNoSignaturesText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromFinancialStatementIsImpossibleBecauseThereAreNoSignatures;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStatementSignatureRemovalAlreadySendText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromFinancialStatementIsImpossibleBecauseItsAlreadySend;
        }

        /// <summary>
        /// The init request removal texts give their own three reasons: null properties, already
        /// sent, or a missing file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetInitRequestSignatureRemovalPropertiesNullText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromInitRequestIsImpossibleBecauseSignaturePropertiesAreNull;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetInitRequestSignatureRemovalAlreadySendText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromInitRequestIsImpossibleBecauseItsAlreadySend;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetInitRequestSignatureRemovalFileMissingText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromInitRequestIsImpossibleBecauseFileDoesntExists;
        }

        /// <summary>
        /// The success text and the general error text below are shared by both removal paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSignatureRemovalSuccessText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignatureFromXmlFileSuccess;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSignatureRemovalGeneralErrorText()
        {
            return Texts.ElectronicFinancialStatements.RemovingSignaturesFromXmlFileGeneralError;
        }

        #endregion
    }
}
