/*
 * Looks up a subject's VAT status, or whether a bank account is assigned to it, in the taxpayer
 * register, and returns the outcome as a VatStatusResult. The three public methods all funnel into
 * CheckSubjectStatus. That method fixes the query and target dates and calls the matching
 * WykazPodatnikowApiManager method. If an account search returns several subjects, it asks the
 * user to pick one in a modal dialog on the UI thread, then maps the answer onto the result. When
 * asked to, it writes the status into matching Kontrahent records, but only where the stored
 * report date is not later than the checked date. Failures become an unsuccessful Status on the
 * result rather than an exception.
 */
namespace CheckingVatStatus
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Enums;
    using CheckingVatStatus.Entitites;
    using CheckingVatStatus.Enums;
    using CheckingVatStatus.Extensions;
    using CheckingVatStatus.Interfaces;
    using CheckingVatStatus.Windows;
    using ExceptionExtensionProject;
    using CyvoLin;
    using StatusOperacji;


    public static class VatStatus
    {
        #region Metody prywatne

        /// <summary>
        /// Shows the subject picker through Application.Current.Dispatcher.Invoke, which is
        /// synchronous: a caller on a worker thread blocks until the user closes the dialog. The
        /// captured local subject carries the choice back out. The method returns the selected
        /// subject only when DialogResult is true and a selection exists; otherwise it returns
        /// null, which the caller treats as a cancellation. A windowOwner that is not a Window
        /// leaves the dialog without an owner.
        /// </summary>
        private static Subject GetSubjectFromList(
            List<Subject> subjectList,
            string searchedValue,
            object windowOwner)
        {
            Subject subject = null;

            Application.Current.Dispatcher.Invoke((Action)delegate
            {
                var windowSelectSubject = new WindowSelectSubject(
                    subjectList,
                    searchedValue)
                {
                    Owner = windowOwner as Window
                };

                windowSelectSubject.ShowDialog();

                subject = (windowSelectSubject.DialogResult.Value &&
                    windowSelectSubject.SelectedSubject != null)
                    ? windowSelectSubject.SelectedSubject
                    : null;
            });

            return subject;
        }


        /// <summary>
        /// Metoda pobiera informację, na temat statusu VAT z Wykazu Podatników VAT Ministerstwa Finansów.
        /// </summary>
        /// <param name="searchValue"></param>
        /// <param name="account"></param>
        /// W projektach kluczowym wyszukiwaniem przy pobieraniu statusu VAT podmiotu powinien być numer NIP.
        /// Parametrem można jednak wyszukiwać podmioty po REGON i kontach bankowych
        /// (trzeba wtedy do metody użyć innych endpointów).
        /// <param name="checkStatusTargetDate"></param>
        /// <param name="updateSubjectVatStatus"></param>
        /// <param name="windowOwner"></param>
        /// <returns></returns>
        private static VatStatusResult CheckSubjectStatus(
            string searchValue,
            string account,
            DateTime? checkStatusTargetDate,
            VatStatusApiMethod vatStatusApiMethod,
            bool updateSubjectVatStatus,
            IServerAddressManager serverAddressManager,
            object windowOwner)
        {
            // status starts as successful. If searchValue is null or empty, all work is skipped
            // and the caller gets a result with default fields and a successful Status.
            var vatStatusResult = new VatStatusResult();
            var status = new Status(true);

            try
            {
                if (!string.IsNullOrEmpty(searchValue))
                {
                    Subject subject = null;
                    List<Subject> subjectList = null;
                    var checkAccountResult = string.Empty;
                    var requestId = string.Empty;

                    // Surrounding whitespace is removed once here, so both the request URL and the
                    // later database lookups use the trimmed value.
                    searchValue = searchValue.Trim();

                    // Both kinds stay BRAK_DANYCH unless the response maps to one of the
                    // recognised values below.
                    var vatStatusKind = VatStatusKind.BRAK_DANYCH;
                    var accountStatusKind = AccountStatusKind.BRAK_DANYCH;

                    // QueryDate takes the provider's current time when one is returned, and the
                    // local clock otherwise.
                    var dateTimeResult = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem();

                    vatStatusResult.QueryDate = dateTimeResult != null && dateTimeResult.CurrentDateTime.HasValue
                        ? dateTimeResult.CurrentDateTime.Value
                        : DateTime.Now;

                    // If the caller gave no date, the target becomes the provider's time when the
                    // provider returned an object, otherwise QueryDate. A date given by the caller
                    // is kept as is, time part included.
                    checkStatusTargetDate = !checkStatusTargetDate.HasValue
                        ? dateTimeResult != null ? dateTimeResult.CurrentDateTime : vatStatusResult.QueryDate
                        : checkStatusTargetDate;

                    vatStatusResult.ResultDate = checkStatusTargetDate;

                    // Only the day is sent to the API. For example, 15 January 2020 at 14:30 is
                    // sent as "2020-01-15". If the target date is still null, an empty date string
                    // is sent.
                    var checkStatusOnDate = checkStatusTargetDate.HasValue
                        ? checkStatusTargetDate.Value.ToString("yyyy-MM-dd")
                        : string.Empty;

                    // Tutaj metoda jest dostosowywana do endpointu program zastosowania.
                    switch (vatStatusApiMethod)
                    {
                        // Each case fills only its own out values: the NIP and REGON searches set
                        // subject, the account search sets subjectList, and the two account checks
                        // set checkAccountResult. All five set requestId. A method value with no
                        // case here leaves status successful and nothing fetched.
                        case VatStatusApiMethod.SEARCH_BY_NIP:
                            status = WykazPodatnikowApiManager.SearchByNip(
                                searchValue,
                                checkStatusOnDate,
                                serverAddressManager,
                                out subject,
                                out requestId);

                            break;

                        case VatStatusApiMethod.SEARCH_BY_REGON:
                            status = WykazPodatnikowApiManager.SearchByRegon(
                                searchValue,
                                checkStatusOnDate,
                                serverAddressManager,
                                out subject,
                                out requestId);

                            break;

                        case VatStatusApiMethod.SEARCH_BY_ACCOUNT:
                            status = WykazPodatnikowApiManager.SearchByAccount(
                                searchValue,
                                checkStatusOnDate,
                                serverAddressManager,
                                out subjectList,
                                out requestId);

                            break;

                        case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP:
                            status = WykazPodatnikowApiManager.CheckAccountByNip(
                                searchValue,
                                account,
                                checkStatusOnDate,
                                serverAddressManager,
                                out checkAccountResult,
                                out requestId);

                            break;

                        case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON:
                            status = WykazPodatnikowApiManager.CheckAccountByRegon(
                                searchValue,
                                account,
                                checkStatusOnDate,
                                serverAddressManager,
                                out checkAccountResult,
                                out requestId);

                            break;
                    }

                    // An API failure returns at once. The finally block still runs and assigns the
                    // same status again.
                    if (!status.Success)
                    {
                        vatStatusResult.Status = status;
                        return vatStatusResult;
                    }

                    // Dla wyszukiwania po NIP, REGON
                    if (vatStatusApiMethod.IsSearchingSubject())
                    {
                        // Only the account search fills subjectList. With more than one match the
                        // user must pick one, and a single match is taken directly.
                        if (subjectList != null &&
                            subjectList.Any())
                        {
                            if (subjectList.Count > 1)
                            {
                                subject = GetSubjectFromList(
                                    subjectList,
                                    searchValue,
                                    windowOwner);

                                // A null pick marks the result as canceled and returns early.
                                // Status stays the successful API status, because finally copies
                                // it unchanged.
                                if (subject == null)
                                {
                                    vatStatusResult.WasCanceled = true;
                                    return vatStatusResult;
                                }
                            }
                            else
                            {
                                subject = subjectList.FirstOrDefault();
                            }
                        }

                        if (subject != null)
                        {
                            // Maps the register's status text using exact, case-sensitive matches.
                            // "Czynny", "Zwolniony" and "Niezarejestrowany" each get their own
                            // kind. Any other text, null included, becomes BRAK_DANYCH.
                            vatStatusKind = subject.StatusVat == "Czynny"
                                ? VatStatusKind.PODMIOT_VAT_CZYNNY
                                : subject.StatusVat == "Zwolniony"
                                    ? VatStatusKind.PODMIOT_VAT_ZWOLNIONY
                                    : subject.StatusVat == "Niezarejestrowany"
                                        ? VatStatusKind.PODMIOT_NIE_JEST_PODATNIKIEM_VAT
                                        : VatStatusKind.BRAK_DANYCH;

                            vatStatusResult.ResultStatusKind = vatStatusKind;
                            // The request id, KRS, addresses, NIP and account numbers are copied
                            // as the API returned them, whatever the mapped kind is.
                            vatStatusResult.RequestId = requestId;
                            vatStatusResult.ResultKrs = subject.Krs;
                            vatStatusResult.WorkingAddress = subject.WorkingAddress;
                            vatStatusResult.ResidenceAddress = subject.ResidenceAddress;
                            vatStatusResult.Nip = subject.Nip;

                            DateTime regDate;

                            // Date strings are parsed with the current culture. An empty or
                            // unparsable value leaves the matching result date unset instead of
                            // failing the lookup. The denial, removal and restoration dates below
                            // follow the same pattern.
                            if (!string.IsNullOrEmpty(subject.RegistrationDate) &&
                                DateTime.TryParse(subject.RegistrationDate, out regDate))
                            {
                                vatStatusResult.RegistrationDate = regDate;
                            }

                            DateTime denialDate;

                            if (!string.IsNullOrEmpty(subject.RegistrationDenialDate) &&
                                DateTime.TryParse(subject.RegistrationDenialDate, out denialDate))
                            {
                                vatStatusResult.RegistrationDenialDate = denialDate;
                            }

                            vatStatusResult.RegistractionDenialBasis = subject.RegistrationDenialBasis;

                            DateTime removalDate;

                            if (!string.IsNullOrEmpty(subject.RemovalDate) &&
                                DateTime.TryParse(subject.RemovalDate, out removalDate))
                            {
                                vatStatusResult.RemovalDate = removalDate;
                            }

                            vatStatusResult.RemovalBasis = subject.RemovalBasis;

                            DateTime restorationDate;

                            if (!string.IsNullOrEmpty(subject.RestorationDate) &&
                                DateTime.TryParse(subject.RestorationDate, out restorationDate))
                            {
                                vatStatusResult.RestorationDate = restorationDate;
                            }

                            vatStatusResult.RestorationBasis = subject.RestorationBasis;
                            vatStatusResult.ResultAccountNumbers = subject.AccountNumbers;

                            // The database update runs only after every field of vatStatusResult
                            // is set, because the stored status is copied from that object.
                            if (updateSubjectVatStatus)
                            {
                                UpdateSubjectWithVatStatus(
                                    searchValue,
                                    vatStatusApiMethod,
                                    checkStatusTargetDate,
                                    vatStatusKind,
                                    vatStatusResult);
                            }
                        }
                        else
                        {
                            // A response that was accepted but contains no subject is reported as
                            // not found.
                            status.Success = false;
                            status.Message = "Nie znaleziono podmiotu.";
                        }
                    }

                    // Dla sprawdzania konta
                    else if (vatStatusApiMethod.IsCheckingAccount())
                    {
                        // The answer is compared case-insensitively, so "TAK" counts the same as
                        // "tak". Any other non-empty answer keeps BRAK_DANYCH. That value is still
                        // written to the result, but it makes the later database update return
                        // without saving.
                        if (!string.IsNullOrEmpty(checkAccountResult))
                        {
                            if (checkAccountResult.ToLowerInvariant() == "tak")
                            {
                                accountStatusKind = AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA;
                            }
                            else if (checkAccountResult.ToLowerInvariant() == "nie")
                            {
                                accountStatusKind = AccountStatusKind.RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA;
                            }

                            vatStatusResult.AccountStatusKind = accountStatusKind;
                            vatStatusResult.AccountNumber = account;
                            vatStatusResult.RequestId = requestId;

                            if (updateSubjectVatStatus)
                            {
                                UpdateSubjectWithAccountStatus(
                                    searchValue,
                                    account,
                                    vatStatusApiMethod,
                                    checkStatusTargetDate,
                                    accountStatusKind,
                                    vatStatusResult);
                            }
                        }
                        else
                        {
                            // An empty answer from an account check is reported as a failure, and
                            // nothing is stored.
                            status.Success = false;
                            status.Message = "Nie uzyskano wyniku dotyczącego podmiotu.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including one raised inside the dialog or by
                // the date provider, becomes a failed status with the exception details instead of
                // propagating.
                status.Success = false;
                status.Message = "Podczas sprawdzania statusu VAT podatnika wystąpił błąd.";
                status.Details = ex.ErrorInfo();
            }
            finally
            {
                // Runs on every exit, early returns included, so the returned result always
                // carries the current status object.
                vatStatusResult.Status = status;
            }

            return vatStatusResult;
        }

        #endregion

        #region Metody publiczne

        /// <summary>
        /// Entry point for VAT status lookups. No account is passed, and ownerWindow becomes the
        /// owner of the picker shown when an account search returns several subjects.
        /// </summary>
        public static VatStatusResult CheckSubjectVatStatus(
            string searchValue,
            DateTime? checkVatStatusTargetDate,
            VatStatusApiMethod vatStatusApiMethod,
            bool updateSubjectVatStatus,
            IServerAddressManager serverAddressManager,
            object ownerWindow)
        {
            return CheckSubjectStatus(
                searchValue,
                null,
                checkVatStatusTargetDate,
                vatStatusApiMethod,
                updateSubjectVatStatus,
                serverAddressManager,
                ownerWindow);
        }


        /// <summary>
        /// Same as the overload above, but without an owner window, so the picker, if it is shown,
        /// has no owner.
        /// </summary>
        public static VatStatusResult CheckSubjectVatStatus(
            string searchValue,
            DateTime? checkVatStatusTargetDate,
            VatStatusApiMethod vatStatusApiMethod,
            bool updateSubjectVatStatus,
            IServerAddressManager serverAddressManager)
        {
            return CheckSubjectStatus(
                searchValue,
                null,
                checkVatStatusTargetDate,
                vatStatusApiMethod,
                updateSubjectVatStatus,
                serverAddressManager,
                null);
        }


        /// <summary>
        /// Entry point for account checks. account reaches the API only for the two account-check
        /// methods; the search cases in CheckSubjectStatus ignore it. No owner window is passed.
        /// </summary>
        public static VatStatusResult CheckSubjectAccountStatus(
            string searchValue,
            string account,
            DateTime? checkVatStatusTargetDate,
            VatStatusApiMethod vatStatusApiMethod,   
            bool updateSubjectVatStatus,
            IServerAddressManager serverAddressManager)
        {
            return CheckSubjectStatus(
                searchValue,
                account,
                checkVatStatusTargetDate,
                vatStatusApiMethod,
                updateSubjectVatStatus,
                serverAddressManager,
                null);
        }

        #endregion

        /// <summary>
        /// Metoda dodający do bazy firm status VAT.
        /// </summary>
        /// <param name="searchValue"></param>
        /// <param name="vatStatusTargetDate"></param>
        /// <param name="vatStatusKind"></param>
        /// <param name="vatStatusResult"></param>
        private static void UpdateSubjectWithVatStatus(
            string searchValue,
            VatStatusApiMethod vatStatusApiMethod,
            DateTime? vatStatusTargetDate,
            VatStatusKind vatStatusKind,
            VatStatusResult vatStatusResult)
        {
            // Any exception inside is swallowed, so a failed lookup or save never changes the
            // result already built for the caller.
            try
            {
                // Returns without saving on a blank search value, a null result or a BRAK_DANYCH
                // kind, so an unknown status never overwrites a stored one.
                if (string.IsNullOrWhiteSpace(searchValue) ||
                    vatStatusResult == null ||
                    vatStatusKind == VatStatusKind.BRAK_DANYCH)
                {
                    return;
                }

                // status starts as unsuccessful, so a method with no case below, such as the
                // account search, saves nothing.
                var status = new Status(false);
                List<Kontrahent> kontrahents = null;

                switch (vatStatusApiMethod)
                {
                    case VatStatusApiMethod.SEARCH_BY_NIP:
                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP:

                        // The NIP search and the NIP account check both find records by NIP, and
                        // the REGON pair find them by REGON, because in both cases searchValue
                        // holds that identifier.
                        status = Kontrahent.GetSubjectsWithNip(
                            searchValue,
                            out kontrahents);

                        break;

                    case VatStatusApiMethod.SEARCH_BY_REGON:
                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON:

                        status = Kontrahent.GetSubjectsWithRegon(
                            searchValue,
                            out kontrahents);

                        break;
                }

                if (status.Success &&
                    kontrahents != null &&
                    kontrahents.Any())
                {
                    foreach (var kontrahent in kontrahents)
                    {
                        // Each matching record is tested separately. Records whose stored report
                        // date is later than the target keep their data, while the others are
                        // overwritten.
                        if (CheckIfSubjectStatusNeedsToBeUpdated(kontrahent, vatStatusTargetDate, vatStatusApiMethod))
                        {
                            // A record without a status object gets a new one bound to it before
                            // it is filled and saved.
                            if (kontrahent.KontrahentStatusVat == null)
                            {
                                kontrahent.KontrahentStatusVat = new KontrahentStatusVat(kontrahent);
                            }

                            kontrahent.KontrahentStatusVat.FillDataWithResult(vatStatusResult);
                            Kontrahent.SubjectSave(kontrahent);
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Metoda dodający do bazy firm status konta podatnika VAT.
        /// </summary>
        /// <param name="searchValue"></param>
        /// <param name="accountNumber"></param>
        /// <param name="vatStatusApiMethod"></param>
        /// <param name="accountStatusTargetDate"></param>
        /// <param name="accountStatusKind"></param>
        /// <param name="vatStatusResult"></param>
        private static void UpdateSubjectWithAccountStatus(
            string searchValue,
            string accountNumber,
            VatStatusApiMethod vatStatusApiMethod,
            DateTime? accountStatusTargetDate,
            AccountStatusKind accountStatusKind,
            VatStatusResult vatStatusResult)
        {
            // Exceptions are swallowed here as well, leaving the returned result untouched.
            try
            {
                // An account answer that was neither "tak" nor "nie" leaves BRAK_DANYCH, which
                // ends the update here.
                if (string.IsNullOrWhiteSpace(searchValue) ||
                    accountStatusKind == AccountStatusKind.BRAK_DANYCH)
                {
                    return;
                }
                
                var status = new Status(false);
                List<Kontrahent> kontrahents = null;

                // Only the two account checks have a case. For any other method, status stays
                // unsuccessful and nothing is saved.
                switch (vatStatusApiMethod)
                {
                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP:

                        // Records must match both the identifier and the account number, so
                        // records with other accounts are left alone.
                        status = Kontrahent.GetSubjectsWithNipAndAccount(
                            searchValue,
                            accountNumber,
                            out kontrahents);

                        break;

                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON:

                        status = Kontrahent.GetSubjectsWithRegonAndAccount(
                            searchValue,
                            accountNumber,
                            out kontrahents);

                        break;
                }

                if (status.Success &&
                    kontrahents != null &&
                    kontrahents.Any())
                {
                    foreach (var kontrahent in kontrahents)
                    {
                        // Applies the same date rule as the VAT update, but using each record's
                        // account report date.
                        if (CheckIfSubjectStatusNeedsToBeUpdated(kontrahent, accountStatusTargetDate, vatStatusApiMethod))
                        {
                            if (kontrahent.KontrahentStatusKonta == null)
                            {
                                kontrahent.KontrahentStatusKonta = new KontrahentStatusKonta(kontrahent);
                            }

                            kontrahent.KontrahentStatusKonta.FillDataWithResult(vatStatusResult);
                            Kontrahent.SubjectSave(kontrahent);
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Metoda sprawdza czy w bazie firm jest wynik na ten sam dzień (tylko dla tej samej metody).
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="statusTargetDate"></param>
        /// <param name="vatStatusApiMethod"></param>
        /// <returns></returns>
        private static bool CheckIfSubjectStatusNeedsToBeUpdated(
            Kontrahent subject,
            DateTime? statusTargetDate,
            VatStatusApiMethod vatStatusApiMethod)
        {
            // Defaults to false, so a null record, a missing target date, or a method that is
            // neither a search nor a check never triggers a save.
            var result = false;

            if (subject != null &&
                statusTargetDate.HasValue)
            {
                if (vatStatusApiMethod.IsSearchingSubject())
                {
                    // True when nothing is stored yet, or when the stored report date is on or
                    // before the target. With a stored date of 2020-03-05, a target of 2020-03-05
                    // or later allows the update, while 2020-03-04 does not. The comparison
                    // includes any time part.
                    result = subject.KontrahentStatusVat == null ||
                        subject.KontrahentStatusVat.DataRaportuStatusuPodatnikaVat == null ||
                        subject.KontrahentStatusVat.DataRaportuStatusuPodatnikaVat <= statusTargetDate;
                }
                else if (vatStatusApiMethod.IsCheckingAccount())
                {
                    // Same rule, applied to the account report date. The VAT report date is never
                    // consulted for account checks.
                    result = subject.KontrahentStatusKonta == null ||
                        subject.KontrahentStatusKonta.DataRaportuStatusuKontaPodatnikaVat == null ||
                        subject.KontrahentStatusKonta.DataRaportuStatusuKontaPodatnikaVat <= statusTargetDate;
                }
            }

            return result;
        }
    }
}
