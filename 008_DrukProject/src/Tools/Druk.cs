/*
 * Validates attachment file names against allowed formats and name patterns, and moves single
 * declarations into a formula list. The validators first check the name as given. If that fails,
 * they build a normalized name by replacing diacritics through ZnakiDiaktryczne and keeping only
 * characters that match the format's pattern with quantifiers stripped, then recheck it. The
 * additional-document validator also asks the FilesManager about uniqueness and forbidden names,
 * and can offer the proposed name through a question call before continuing. Results come back as
 * FileNamesValidatorStatus, which carries the normalized full path only when the normalized name
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DrukProject.Deklaracje;
using DrukProject.ExternalAttachments.Enums;
using ObjectCopier;
using WzoryDrukowUstawienia.Entities;
using ZnakiDiaktryczneProject;

namespace DrukProject.Tools
{
    internal static class EDeklaracjeFormulasConverter
    {
        /// <summary>
        /// Runs only when EDeklaracje exists and Formulas is null or empty, so a druk whose
        /// Formulas already has items is left untouched, including any DeklaracjaGlowna still set.
        /// The main declaration is added first, then the attachment. Each is copied with CloneJson
        /// before its property is set to null.
        /// </summary>
        public static void MoveDeclarationsToFormulas<TDruk>(TDruk druk) where TDruk : Druk
        {
            if (druk.EDeklaracje != null)
            {
                if (druk.EDeklaracje.Formulas == null || !druk.EDeklaracje.Formulas.Any())
                {
                    if (druk.EDeklaracje.Formulas == null)
                        druk.EDeklaracje.Formulas = new ObservableCollection<DeklaracjeInfo>();
                    if (druk.EDeklaracje?.DeklaracjaGlowna != null)
                    {
                        druk.EDeklaracje.Formulas.Add(druk.EDeklaracje.DeklaracjaGlowna.CloneJson());
                        druk.EDeklaracje.DeklaracjaGlowna = null;
                    }
                    if (druk.EDeklaracje?.DeklaracjaZalacznik != null)
                    {
                        druk.EDeklaracje.Formulas.Add(druk.EDeklaracje.DeklaracjaZalacznik.CloneJson());
                        druk.EDeklaracje.DeklaracjaZalacznik = null;
                    }
                }
            }
        }
    }
}
namespace DrukProject.Tools
{
    public static class ElectronicFinancialStatementFileNameValidator
    {
        /// <summary>
        /// Checks the name as given in three stages: format pattern, uniqueness among additional
        /// documents, then forbidden names. It returns at once with the flag false if all three
        /// pass. Otherwise it moves on to the normalized name, optionally asking first, and uses
        /// the boolean flag to report whether the normalized name clashes with an existing file.
        /// </summary>
        public static Entities.FileNamesValidatorStatus ValidateAdditionalFileName(FileInfo fileInfo, IEnumerable<ExternalAttachments.Entities.AvailableFormat> availableFormats, IEnumerable<AttachmentFileNamePattern> attachmentFileNamePatterns, ElectronicFinancialStatements.FilesInfo.FilesManager filesManager, bool showQuestionWithProposedName)
        {
            //Walidacja nazwy załącznika
            string currentFileName = fileInfo.Name;
            StatusOperacji.Status fileNameValid = FileNamesValidator.CheckFileName(fileInfo.Name, fileInfo.Extension, availableFormats, attachmentFileNamePatterns);
            if (fileNameValid.Success)
            {
                fileNameValid = filesManager.CheckAdditionalDocumentUniquenessOfFileName(fileInfo);
                if (fileNameValid.Success)
                {
                    fileNameValid = filesManager.CheckAdditionalDocumentFileNameIfItsNotForbidden(fileInfo);
                    if (fileNameValid.Success)
                        return new Entities.FileNamesValidatorStatus(fileNameValid, false); //Nazwa pliku załącznika jest prawidłowa
                }
            }

            // Copy of the failed status, kept because fileNameValid is reassigned below and these
            // original messages are restored if the normalized name also fails the pattern check.
            StatusOperacji.Status fileNameValidBeforNormalize = new StatusOperacji.Status { Success = fileNameValid.Success, Message = fileNameValid.Message, Details = fileNameValid.Details };
            // Pylanie o normalizację
            string fileNameNormalized = NormalizeFileName(fileInfo, availableFormats);
            // The question is raised only when enabled and when normalization produced a non-blank
            // name that actually differs; otherwise processing goes straight to rechecking.
            if (showQuestionWithProposedName && !string.IsNullOrWhiteSpace(fileNameNormalized) && fileNameNormalized != fileInfo.Name)
            {
                bool end;
                StatusOperacji.Status normalizeQuestionOk = FileNamesValidator.NewFileNamePropositionShowQuestionCanContinue(fileInfo.Name, fileNameNormalized, out end);
                // A failed question call is returned as is. When end comes back false, the method
                // stops with a status built from true alone and skips the checks below.
                if (!normalizeQuestionOk.Success)
                    return new Entities.FileNamesValidatorStatus(normalizeQuestionOk, false);
                if (!end)
                    return new Entities.FileNamesValidatorStatus(true);
            }
            // If the normalized name still breaks the pattern, the earlier failure is put back so
            // the caller sees why the original name was rejected. The uniqueness checks below
            // still run and can append their messages to it.
            fileNameValid = FileNamesValidator.CheckFileName(fileNameNormalized, fileInfo.Extension, availableFormats, attachmentFileNamePatterns);
            if (!fileNameValid.Success)
                fileNameValid = fileNameValidBeforNormalize;

            // From here on the checks run against the normalized name. This FileInfo is built from
            // the normalized name in the original file's folder.
            fileInfo = new FileInfo(Path.Combine(fileInfo.Directory.FullName, fileNameNormalized));
            // Set when the normalized name fails the uniqueness check; it is passed into every
            // status returned from here on.
            bool existUnaccetebleFileInDirectory = false;
            //Sprawdzenie czy plik podany w pliku xml istnieje juz na dysku
            StatusOperacji.Status disExist = filesManager.CheckAdditionalDocumentUniquenessOfFileName(fileInfo); 
            if (!disExist.Success)
            {
                existUnaccetebleFileInDirectory = true;
                fileNameValid.Success = false;
                fileNameValid.Message += disExist.Message;
            }
            // The forbidden-name check runs only when the uniqueness check passed, so at most one
            // of the two messages is appended.
            if (disExist.Success)
            {
                StatusOperacji.Status fileNameForbidden = filesManager.CheckAdditionalDocumentFileNameIfItsNotForbidden(fileInfo); //Sprawdzenie czy nazwa załącznika jest nazwą zakazaną
                if (!fileNameForbidden.Success && !existUnaccetebleFileInDirectory)
                {
                    fileNameValid.Success = false;
                    fileNameValid.Message += fileNameForbidden.Message;
                }
            }

            //czy nazwa załącznika po normalizacji jest prawidłowa
            if (fileNameValid.Success && fileInfo.Name != currentFileName)
                return new Entities.FileNamesValidatorStatus(fileNameValid, Path.Combine(fileInfo.Directory.FullName, fileNameNormalized), existUnaccetebleFileInDirectory);

            // Reached when the final status failed or normalization left the name unchanged, so no
            // new path is returned.
            return new Entities.FileNamesValidatorStatus(fileNameValid,existUnaccetebleFileInDirectory);
        }
        /// <summary>
        /// Diacritics are replaced first. Then, when a format lists the file's extension or is ANY,
        /// characters outside its pattern are cleaned out. SingleOrDefault throws if more than one
        /// format matches. With no formats or no match, only the diacritic replacement applies.
        /// </summary>
        public static string NormalizeFileName(FileInfo fileInfo, IEnumerable<ExternalAttachments.Entities.AvailableFormat> availableFormats)
        {
            string result = FileNameNormalizer.RemoveDiacriticalMarks(fileInfo.Name);
            if (availableFormats != null && availableFormats.Any())
            {
                ExternalAttachments.Entities.AvailableFormat format = availableFormats.SingleOrDefault(x => (x.FileNameExtensions.Contains(fileInfo.Extension) || x.Format == AvailableFormats.ANY));
                if (format != null)
                {
                    result = FileNameNormalizer.CleanFileName(result, format.FileNamePattern);
                }
            }
            return result;
        }
        /// <summary>
        /// Works like ValidateAdditionalFileName but skips the file-manager checks and the
        /// question. The normalized full path is returned only when the normalized name passes;
        /// otherwise the original failure is returned with the flag false.
        /// </summary>
        public static Entities.FileNamesValidatorStatus ValidateAttachmentFileName(FileInfo fileInfo, IEnumerable<ExternalAttachments.Entities.AvailableFormat> availableFormats, IEnumerable<AttachmentFileNamePattern> attachmentFileNamePatterns)
        {
            //Walidacja nazwy załącznika
            StatusOperacji.Status fileNameValid = FileNamesValidator.CheckFileName(fileInfo.Name, fileInfo.Extension, availableFormats, attachmentFileNamePatterns);
            if (fileNameValid.Success)
                return new Entities.FileNamesValidatorStatus(fileNameValid, false); //Nazwa pliku załącznika jest prawidłowa

            StatusOperacji.Status fileNameValidBeforNormalize = new StatusOperacji.Status { Success = fileNameValid.Success, Message = fileNameValid.Message, Details = fileNameValid.Details };
            string result = NormalizeFileName(fileInfo, availableFormats);
            fileNameValid = FileNamesValidator.CheckFileName(result, fileInfo.Extension, availableFormats, attachmentFileNamePatterns); //czy nazwa załącznika po normalizacji jest prawidłowa
            if (fileNameValid.Success)
                return new Entities.FileNamesValidatorStatus(fileNameValid, Path.Combine(fileInfo.Directory.FullName, result), false);

            fileNameValid = fileNameValidBeforNormalize;
            return new Entities.FileNamesValidatorStatus(fileNameValid, false);
        }
    }
    public abstract class FileNameNormalizer
    {
        public static string RemoveDiacriticalMarks(string fileName)
        {
            return ZnakiDiaktryczne.Zamien(fileName);
        }
        /// <summary>
        /// Each character is matched alone against the pattern with quantifiers removed, and a run
        /// of rejected characters becomes one space. For example, the pattern [a-z]{1,20} becomes
        /// [a-z], and ab#$c yields ab c. Any exception returns the input unchanged.
        /// </summary>
        public static string CleanFileName(string fileName, string fileNamePattern)
        {
            try
            {
                string result = fileName;
                fileNamePattern = RemoveQuantityFromPattern(fileNamePattern);
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < result.Length; i++)
                {
                    var e = result[i];
                    if (Regex.IsMatch(e.ToString(), fileNamePattern))
                    {
                        stringBuilder.Append(e);
                    }
                    else
                    {
                        char lastChar = stringBuilder[stringBuilder.Length - 1];
                        if (lastChar.ToString() != " ")
                            stringBuilder.Append(" ");
                    }
                }

                result = stringBuilder.ToString();
                return result;
            }
            catch { return fileName; }

        }
        /// <summary>
        /// Deletes the span from the first { to the first }, repeating until no { is left, so
        /// [A-Z]{2}[0-9]{3} becomes [A-Z][0-9]. If an exception occurs, the pattern as modified so
        /// far is returned.
        /// </summary>
        public static string RemoveQuantityFromPattern(string pattern)
        {
            try
            {
                while (pattern.Contains("{"))
                {
                    string t = "{";
                    int startOfQuantifierTag, endOfQuantifierTag;
                    startOfQuantifierTag = pattern.IndexOf(t);
                    endOfQuantifierTag = pattern.IndexOf("}");
                    pattern = pattern.Remove(startOfQuantifierTag, endOfQuantifierTag - startOfQuantifierTag + 1);
                }
            }
            catch { return pattern; }
            return pattern;
        }
    }
}
