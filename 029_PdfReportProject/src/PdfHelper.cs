/*
 * Runs the interactive flow for a report. It asks for a target file in a save dialog, checks that
 * the file can be opened for writing, generates the PDF with a wait cursor shown, and opens the
 * result. All failures come back as a Status. Cancelling the dialog returns a successful Status
 * and does nothing else.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using EksportDrukow;
using ExceptionExtensionProject;
using PdfReportProject.Interfaces;
using StatusOperacji;

namespace PdfReportProject
{
    public static class PdfHelper
    {
        /// <summary>
        /// The generator is created before the dialog, so the license is set up even when the user
        /// cancels.
        /// </summary>
        public static Status StatusReportGenerate(IReportWhiteList reportWhiteList)
        {
            var result = new Status(true);
            var pdfGenerator = new PdfGenerator();
            string pdfFilePath = null;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Plik pdf (*.pdf)|*.pdf";
                // The suggested file name comes from the report's ReportTitle, so it is read
                // before any data check in the generator runs.
                dialog.FileName = reportWhiteList.ReportTitle;
                var dialogResult = dialog.ShowDialog();
                if (dialogResult == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    pdfFilePath = dialog.FileName;
                }
            }
            if (!string.IsNullOrEmpty(pdfFilePath))
            {
                // Checking first gives a specific message when the file is locked, for example
                // because it is still open in a viewer.
                var filePathStatus = CanOpenFile(pdfFilePath);
                if (filePathStatus.Success)
                { // Tworzenie raportu
                    // CreatePdfFileStatusReport turns its errors into a Status, so the cursor
                    // reset on the next lines is still reached when generation fails.
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    result = pdfGenerator.CreatePdfFileStatusReport(pdfFilePath, reportWhiteList);;
                    Mouse.OverrideCursor = null;
                    if(result.Success)
                    {// Otwarcie pliku z raportem
                        // Opens the saved report with the program associated with .pdf files, only
                        // after a successful save.
                        Process.Start(pdfFilePath);
                    }
                }
                else
                {
                    result.Success = false;
                    result.Message = "Podczas zapisywania raportu do pliku wystąpił błąd. Jeśli plik jest otwarty w innym programie, zamknij go i spróbuj ponownie.";
                    result.Details = filePathStatus.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Metoda sprawdza, czy plik istnieje i możemy uzyskać do niego dostęp
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku</param>
        /// <returns>W przypadku powodzenia zwraca wartość true. W przeciwnym przypadku zwraca wartość false.</returns>
        private static Status CanOpenFile(string filePath)
        {
            // FileMode.OpenOrCreate makes a missing file be created empty. Only IOException is
            // turned into a failed Status; other exceptions, such as access denied, propagate to
            // the caller.
            var result = new Status(true);
            try
            {
                using (new FileStream(filePath, FileMode.OpenOrCreate))
                {
                }
            }
            catch(IOException ex)
            {
                result.Success = false;
                result.Message = ex.ErrorInfo();
            }

            return result;
        }
    }
}
