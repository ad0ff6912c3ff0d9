/*
 * Checks attachment file names against a list of allowed formats and their name patterns, asks the
 * user in a modal Yes/No window to confirm a proposed new file name, and tests a name for
 * case-insensitive uniqueness. The class is abstract and holds only static methods with no shared
 * state, so each check stands alone. Validation failures come back as a failed Status whose
 * Message holds the text for the user. The confirmation result comes back through an out flag
 * rather than the returned Status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StatusOperacji;
using System.Windows.Controls;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using WPFMessages.Entities;
using WPFMessages.Windows;
using WPFMessages.Enums;
using ExceptionExtensionProject;
using System.Runtime.CompilerServices;
using WzoryDrukowUstawienia.Entities;
using DrukProject.ExternalAttachments.Entities;
using MessageWindow = WPFMessages.Windows.MessageWindow;
using WPFMessages;

namespace DrukProject.Tools
{
    public abstract class FileNamesValidator
    {

        /// <summary>
        /// Collects each problem as lines in a StringBuilder. The result is a success Status unless
        /// some line was appended, in which case it fails and carries that text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Status CheckFileName(string fileName, string fileExtension, IEnumerable<AvailableFormat> availableFormats, IEnumerable<AttachmentFileNamePattern> attachmentFileNamePatterns)
        {
            string extension = fileExtension;

            StringBuilder sb = new StringBuilder();

            // Lists every allowed extension for the error text. For example, formats with {".pdf"}
            // and {".doc", ".docx"} give ".pdf, .doc, .docx".
            string availableExtensions = string.Join(", ", availableFormats.SelectMany(ele => ele.FileNameExtensions));

            // A format matches if it is ANY or lists the extension exactly, case included.
            // SingleOrDefault throws when more than one format matches, such as an ANY entry
            // together with one listing the extension.
            AvailableFormat availableFormat = availableFormats.SingleOrDefault(x => x.Format == ExternalAttachments.Enums.AvailableFormats.ANY || x.FileNameExtensions.Contains(extension));

            

            if (availableFormat != null)
            {
                if (!string.IsNullOrWhiteSpace(availableFormat.FileNamePattern))
                {
                    // Anchoring with ^ and $ forces the whole name to match. For example, pattern
                    // "[A-Z]+" accepts "ABC" but rejects "ABC1".
                    if (!new Regex("^" + availableFormat.FileNamePattern + "$").IsMatch(fileName))
                    {
                        // Looks up the user-facing error text by a case-sensitive equal Pattern.
                        // If no entry matches, the null-conditional leaves that part of the
                        // message empty.
                        AttachmentFileNamePattern attachmentFileNamePattern = attachmentFileNamePatterns.FirstOrDefault(x => string.Compare(x.Pattern, availableFormat.FileNamePattern, false) == 0);
                        sb.AppendLine("Plik o nazwie: " + fileName);
                        sb.AppendLine("Nie spełnia wymogów dotyczących wzroca nazwy: " + attachmentFileNamePattern?.ErrorMessage);
                        sb.AppendLine(" ");
                    }
                }
            }
            else
            {
                sb.AppendLine("Plik o nazwie: " + fileName);
                sb.AppendLine("Plik ma rozszerzenie: "+ extension+ " a dozwolone formaty to: " + availableExtensions + ".");
                sb.AppendLine(" ");
            }
            
            Status status = new Status(true);

            // Any appended line means at least one check failed.
            if (sb.Length > 0)
            {
                status.Success = false;
                status.Message = sb.ToString();
            }

            return status;
        }


        /// <summary>
        /// FileInfo.Name trims both paths to bare file names for display. canContinue is set false
        /// first, so closing the window without answering or an exception leaves it false. Only a
        /// Yes or OK answer sets it true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Status NewFileNamePropositionShowQuestionCanContinue(string oldFileName, string newFileName, out bool canContinue)
        {
            Status s = new Status(true);

            canContinue = false;

            try
            {
                FileInfo infoOld = new FileInfo(oldFileName);
                FileInfo infoNew = new FileInfo(newFileName);

                TextBlock textBlock = new TextBlock() { TextWrapping = TextWrapping.Wrap };
                textBlock.Margin = new Thickness(5);

                textBlock.Inlines.Add(new Run("Prosimy potwierdzić wykorzystanie nowej Nazwy pliku:"));
                textBlock.Inlines.Add(Environment.NewLine);
                textBlock.Inlines.Add(Environment.NewLine + "    " + infoNew.Name);

                textBlock.Inlines.Add(Environment.NewLine);
                textBlock.Inlines.Add(Environment.NewLine + "Inicjalna Nazwa nie będzie wykorzystana:");
                textBlock.Inlines.Add(Environment.NewLine + "    " + infoOld.Name);

                MessageParameters param = new MessageParameters();
                param.WindowType = WindowType.YesNo;
                param.Title = "Propozycja nazwy pliku";
                param.MessageContent = textBlock;

                param.WindowWidth = 450;


                MessageWindow messageWindow = new MessageWindow(param);
                messageWindow.ShowDialog();


                canContinue = messageWindow.Response.ResponseEnum == ResponseEnum.Yes || messageWindow.Response.ResponseEnum == ResponseEnum.OK;


            }
            catch (Exception e)
            {
                // The error is shown in a dialog owned by the main window. The returned Status
                // still reports success, so callers must read canContinue.
                Error.Show("Nieoczekiwany błąd programu.", e.ErrorInfo(), Application.Current.MainWindow);
            }


            return s;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFileNameUnique(string fileName, IEnumerable<string> fileNames)
        {
            // Returns true for a null or empty list, or when no entry equals the name ignoring
            // case. For example, "A.pdf" against {"a.PDF"} gives false.
            return fileNames == null || !fileNames.Any() || !fileNames.Any(x => string.Compare(x, fileName, true) == 0);
        }

    }
}
