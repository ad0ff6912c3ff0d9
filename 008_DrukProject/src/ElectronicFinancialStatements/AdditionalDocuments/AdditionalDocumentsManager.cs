/*
 * Opens an additional document for viewing. It copies the document's file from the program's
 * temporary folder into the system temp directory and hands that copy to the shell to open.
 * ViewAdditionalDocument reports the outcome through a Status object and does not throw: any
 * exception during the copy is caught and stored in Details. Each copy keeps a read stream open in
 * fileStreamList. RemoveTemporaryDocumentsFiles later uses that list to close the streams and
 * delete the copies, so call it once viewing is finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExceptionExtensionProject;
using Nordazo.FileSystemTools;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.FilesInfo;

namespace DrukProject.ElectronicFinancialStatements.AdditionalDocuments
{
    public class AdditionalDocumentsManager : IAdditionalDocumentsManager
    {
        /// <summary>
        /// One open read stream per launched copy; the stream's Name is the path that
        /// RemoveTemporaryDocumentsFiles deletes.
        /// </summary>
        private readonly List<FileStream> fileStreamList;

        public StatusOperacji.Status ViewAdditionalDocument(Document additionalDocument, FilesManager filesManager)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try
            {
                // A null document or file gets the same not-found message as a file missing on
                // disk.
                if (additionalDocument == null || additionalDocument.File == null)
                {
                    status.Success = false;
                    status.Message = "Nie znaleziono pliku dokumentu w katalogu tymczasowym programu Płatnik";
                    return status;
                }

                string fullFileNameInTemporaryDirectory = filesManager.GetPathToTheAdditionalDocument(additionalDocument);

                if (File.Exists(fullFileNameInTemporaryDirectory))
                {
                    // Only the file-name part of SourceFileName names the copy; the folder in
                    // SourceFileName is ignored.
                    CopyFromTemporaryFolder(fullFileNameInTemporaryDirectory, additionalDocument.File.SourceFileName);
                    return status;
                }
                status.Success = false;
                status.Message = "Nie znaleziono pliku dokumentu w katalogu tymczasowym programu Płatnik";
            }
            catch (Exception ex)
            {
                // Also catches the ArgumentException thrown by CopyFromTemporaryFolder for an
                // empty file name.
                status.Success = false;
                status.Message = "Wystąpił błąd podczas wogóle otwierania dokumentu z programu Płatnik";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        private void CopyFromTemporaryFolder(string temporaryFile, string targetFile)
        {
            string fileName = Path.GetFileName(targetFile);
            // For example, a SourceFileName ending in a directory separator yields an empty name
            // and throws here.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Nieprawidłowa nazwa pliku dokumentu", "targetFile");
            }
            string tempFile = FileSystemTool.NextAvailableFileName(Path.Combine(Path.GetTempPath(), fileName));
            File.Copy(temporaryFile, tempFile);
            // File.OpenRead shares the file for reading only, so other processes can read the copy
            // while it stays open. The stream is opened before the viewer starts.
            fileStreamList.Add(File.OpenRead(tempFile));
            System.Diagnostics.Process.Start(tempFile);
        }

        public void RemoveTemporaryDocumentsFiles()
        {
            if (fileStreamList != null)
            {
                // Walks backwards so that Remove does not shift entries that have not been visited
                // yet.
                for (int i = fileStreamList.Count - 1; i >= 0; i--)
                {
                    // Errors are swallowed. An entry that fails before Remove stays in the list
                    // and is retried on the next call.
                    try
                    {
                        FileStream fileStream = fileStreamList[i];
                        fileStream.Close();
                        File.Delete(fileStream.Name);
                        fileStreamList.Remove(fileStream);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public AdditionalDocumentsManager()
        {
            fileStreamList = new List<FileStream>();
        }
    }

}
