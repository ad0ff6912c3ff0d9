/*
 * Checks on a background thread whether each subject's tax number and bank account appear in an
 * unpacked flat file. For each subject it joins the header date, tax number and account into one
 * text and hashes it with SHA-512 as many times as the header asks. It then scans the file's list
 * of hash lines for that value. If there is no direct match, it picks a mask whose text contains
 * the account's bank code, replaces the masked digits with X and searches again. Progress and the
 * final outcome go to the caller's callback, which runs on the worker thread.
 */
using CheckingVatStatus.Entitites;
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public class FlatFileAccountStatusChecker
    {
        /// <summary>
        /// Returns at once, and all work and every callback run on a new thread. The subjects list
        /// is changed in place and handed back through the result.
        /// </summary>
        public void CheckAccounts(
            Action<SubjectsAccountStatusResult> verifyAccountUpdateInfo,
            List<SubjectAccountStatus> subjectsAccountStatus,
            string flatFilePath, CancellationToken cancellationToken)
        {
            ThreadStart threadStart = new ThreadStart(() => SearchAccountsBufferedStreamThread(verifyAccountUpdateInfo, subjectsAccountStatus, flatFilePath, cancellationToken)); ;
            Thread t = new Thread(threadStart);
            t.Start();
        }

        private void SearchAccountsBufferedStreamThread(Action<SubjectsAccountStatusResult> verifyAccountUpdateInfo,
            List<SubjectAccountStatus> subjectsAccountStatus,
            string flatFilePath, CancellationToken cancellationToken)
        {
            // Masks are read before the try block. ExtractMasks reports its own errors in the
            // result's Status, and CheckAccountMask checks that Status before using the masks.
            FlatFilesMaskResult flatFilesMaskResult = FlatFileMasksParser.ExtractMasks(flatFilePath);

            SubjectsAccountStatusResult result = new SubjectsAccountStatusResult();
            Status status = new Status(true);
            try
            {
                // A cancellation before any work still reports the empty result once.
                if (cancellationToken.IsCancellationRequested)
                {
                    verifyAccountUpdateInfo.Invoke(result);
                    return;
                }

                FlatFileHeaderResult header = FlatFileHeaderParser.ExtractHeader(flatFilePath);
                string headerDate = header.Header.FlatFileHeader.GeneratedDataDate;
                // The header date must be eight digits: characters 0-3 are the year, 4-5 the month
                // and 6-7 the day. A shorter or non-numeric value throws and is reported through
                // the catch below.
                result.VerificationDate = new DateTime(Convert.ToInt32(headerDate.Substring(0, 4)), Convert.ToInt32(headerDate.Substring(4, 2)), Convert.ToInt32(headerDate.Substring(6, 2)));

                // One reader serves every subject because SearchForHash rewinds it before each
                // scan.
                using (FileStream fileStream = File.Open(flatFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (BufferedStream bufferedStream = new BufferedStream(fileStream))
                using (StreamReader sr = new StreamReader(flatFilePath))
                {
                    for (int subjectIndex = 0; subjectIndex < subjectsAccountStatus.Count; subjectIndex++)
                    {
                        // Cancelling mid-loop returns without another callback, and subjects
                        // already processed keep their flags.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();

                        // The callback runs twice per subject: once before the search with the
                        // 1-based count, and once after with the updated list.
                        result.VerifiedSubjects = subjectIndex + 1;
                        verifyAccountUpdateInfo.Invoke(result);

                        string searchHash = GenerateSubjectHash(header, subjectsAccountStatus[subjectIndex]);
                        SearchForHash(searchHash, sr, subjectsAccountStatus[subjectIndex], cancellationToken, stopwatch);
                        // The masked search runs only when the direct hash was not found.
                        if (!subjectsAccountStatus[subjectIndex].AccountWasFound && CheckAccountMask(subjectsAccountStatus[subjectIndex], header, flatFilesMaskResult, sr, cancellationToken))
                        {
                            subjectsAccountStatus[subjectIndex].AccountWasFound = true;
                        }
                        subjectsAccountStatus[subjectIndex].AccountWasChecked = true;
                        result.SubjectsAccountStatus = subjectsAccountStatus;
                        verifyAccountUpdateInfo.Invoke(result);
                    }
                }

                result.VerificationSuccessfull = true;
                verifyAccountUpdateInfo.Invoke(result);
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run. The callback gets an error status, and
                // VerificationSuccessfull is not set.
                status.Success = false;
                status.Message = CheckingAccountsMessages.CheckingFailed;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                result.Status = status;
                verifyAccountUpdateInfo.Invoke(result);
            }
        }

        /// <summary>
        /// Scans the flat file from its first line for a line holding searchHash and sets
        /// AccountWasFound on a match. Lines are compared only after the line with the
        /// active-subjects key, and the scan stops at a short line holding the masks key.
        /// </summary>
        private void SearchForHash(string searchHash, StreamReader sr, SubjectAccountStatus subjectAccountStatus, CancellationToken cancellationToken, Stopwatch stopwatch)
        {
            // Setting Position alone would leave old characters in the reader's buffer, so
            // DiscardBufferedData is needed for reading to restart at the top.
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            string currentLine;
            string lineStart = null;
            string[] searcHashList = new string[1];
            // The first three characters act as a cheap filter before the full Contains check.
            searcHashList[0] = searchHash.Substring(0, 3);

            bool lineStartWasContained = false;
            int lineStartIndex = -1;

            while ((currentLine = sr.ReadLine()) != null)
            {
                if(cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Lines longer than 15 characters are treated as hash entries, and shorter lines
                // are treated as structural.
                if (currentLine.Length > 15)
                {
                    if (lineStartIndex < 0 & lineStartWasContained)
                    {
                        // The offset after the first quote is taken from the first long line after
                        // the key and reused for every later line, so all hash lines must share
                        // that indent. For example, four spaces before the quote give offset 5.
                        lineStartIndex = currentLine.IndexOf("\"", 0, StringComparison.Ordinal) + 1;
                    }
                    if (lineStartIndex > -1)
                    {
                        lineStart = currentLine.Substring(lineStartIndex, 3);
                    }
                }
                else
                {
                    // Stopping at the masks key keeps the mask list from being compared as hashes.
                    if (currentLine.Contains(ParsingMessages.MasksName))
                    {
                        break;
                    }
                    else
                    {
                        // Clearing lineStart stops the previous line's prefix from being tested
                        // against this short line.
                        lineStart = null;
                    }
                }

                if (lineStart != null)
                {
                    if (lineStart.Equals(searcHashList[0]))
                    {
                        if (currentLine.Contains(searchHash))
                        {
                            subjectAccountStatus.AccountWasFound = true;

                            return;
                        }
                    }
                }

                // The key test runs after the comparison, so the key line itself is never
                // compared.
                if (!lineStartWasContained)
                {
                    lineStartWasContained = currentLine.Contains(ParsingMessages.ActiveSubjectsName);
                }
            }
        }

        /// <summary>
        /// Second attempt for a subject with no direct match. It returns false when masks are
        /// missing, failed to parse, empty or have no match, and on any exception.
        /// </summary>
        private bool CheckAccountMask(SubjectAccountStatus subjectAccountStatus, FlatFileHeaderResult header, FlatFilesMaskResult flatFilesMaskResult, StreamReader sr, CancellationToken cancellationToken)
        {
            bool searchResult = false;

            try
            {
                if (flatFilesMaskResult != null && flatFilesMaskResult.Status.Success)
                {
                    if (flatFilesMaskResult.ThereAreAnyMasks())
                    {
                        string matchingMask = GetMaskFromFlatFile(subjectAccountStatus, flatFilesMaskResult);

                        if (string.IsNullOrEmpty(matchingMask))
                        {
                            return false;
                        }

                        string searchHash = GenerateSubjectVirtualAccountHash(header, subjectAccountStatus, matchingMask);
                        Stopwatch stopwatchMasks = new Stopwatch();
                        // SearchForHash rewinds the shared reader, so this scan does not depend on
                        // where the direct search stopped.
                        SearchForHash(searchHash, sr, subjectAccountStatus, cancellationToken, stopwatchMasks);

                        // AccountWasFound was false before this call, so it now reflects only the
                        // masked search.
                        searchResult = subjectAccountStatus.AccountWasFound;
                    }
                }
            }
            catch
            {
                return false;
            }

            return searchResult;
        }

        /// <summary>
        /// Returns the first mask that contains the account's bank code, or null.
        /// </summary>
        private string GetMaskFromFlatFile(SubjectAccountStatus subjectAccountStatus, FlatFilesMaskResult flatFilesMaskResult)
        {
            string matchingMask = null;
            if (subjectAccountStatus != null && !string.IsNullOrEmpty(subjectAccountStatus.Subject.BankAccountNumber) && flatFilesMaskResult != null && flatFilesMaskResult.ThereAreAnyMasks())
            {
                foreach (string mask in flatFilesMaskResult.Masks.MasksList)
                {
                    // Takes characters 2-9 of the account, so "1234567890..." gives "34567890". An
                    // account shorter than ten characters throws here, and CheckAccountMask turns
                    // that into false.
                    string virtualAccountBankCode = subjectAccountStatus.Subject.BankAccountNumber.Substring(2, 8);
                    if (mask.Contains(virtualAccountBankCode))
                    {
                        matchingMask = mask;
                        break;
                    }
                }
            }
            return matchingMask;
        }

        /// <summary>
        /// Joins the header date, tax number and account, then hashes the text TransformationCount
        /// times. The lowercase hex result must appear in the file exactly.
        /// </summary>
        private string GenerateSubjectHash(FlatFileHeaderResult header, SubjectAccountStatus subject)
        {
            string hash = FlatFileSha512HashGenerator.CreateTextForHash(header.Header.FlatFileHeader.GeneratedDataDate, subject.Subject.Nip, subject.Subject.BankAccountNumber);
            string resultHash = FlatFileSha512HashGenerator.GenerateHash(hash, header.Header.FlatFileHeader.TransformationCount);
            return resultHash;
        }

        /// <summary>
        /// Works like GenerateSubjectHash, except the account's masked positions become X before
        /// hashing.
        /// </summary>
        private string GenerateSubjectVirtualAccountHash(FlatFileHeaderResult header, SubjectAccountStatus subject, string mask)
        {
            string hash = FlatFileSha512HashGenerator.CreateTextForVirtualAccountHash(header.Header.FlatFileHeader.GeneratedDataDate, subject.Subject.Nip, subject.Subject.BankAccountNumber, mask);
            string resultHash = FlatFileSha512HashGenerator.GenerateHash(hash, header.Header.FlatFileHeader.TransformationCount);
            return resultHash;
        }
    }
}
