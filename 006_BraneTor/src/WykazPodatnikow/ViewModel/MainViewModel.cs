/*
 * Drives the dialogs and PDF output behind a VAT white-list check, keeping all lookup state in one
 * shared ISubjectStatusProvide. SubjectGetDataFromGus writes the registry record, name, NIP, REGON
 * and the "can be added" flag back into the provider. SubjectAddToDatabase then reads those values
 * to open the counterparty database window. GetStatusReport builds a PDF from the provider's
 * white-list fields, and KontrahentPobierz lets the user pick a stored counterparty. Every public
 * method returns a Status that starts as success, and any exception becomes a failure with a
 * Polish message and ErrorInfo details rather than propagating.
 */
using BazaKontrahentowProject.Entities;
using BraneTor.Enums;
using BraneTor.Okna;
using BraneTor.Okna.Kontrahenci;
using BraneTor.Podmioty;
using BraneTor.Podmioty.Windows;
using BraneTor.WykazPodatnikow.Interfaces;
using ExceptionExtensionProject;
using GUSApiManager.Entities;
using GUSApiManager.Enums;
using PdfReportProject;
using PdfReportProject.Interfaces;
using StatusOperacji;
using System;
using System.Linq;
using System.Windows;
using CheckingVatStatus.Extensions;
using CheckingVatStatus.Enums;

namespace BraneTor.WykazPodatnikow.ViewModel
{
    /// <summary>
    /// Holds no state of its own; every read and write goes through the injected provider.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// Shared with the calling window, which reads the fields that SubjectGetDataFromGus
        /// updates.
        /// </summary>
        private readonly ISubjectStatusProvide _subjectStatusProvider;

        public MainViewModel(ISubjectStatusProvide subjectStatusProvider)
        {
            _subjectStatusProvider = subjectStatusProvider;
        }

        /// <summary>
        /// The NIP, REGON and KRS passed in are printed on the report, while all other
        /// identification, address, registration and request data comes from the provider.
        /// </summary>
        public StatusOperacji.Status GetStatusReport(string statusResult, string nipForReport, string regonForReport, string krsForReport)
        {
            Status status = new Status(true);

            try
            {
                IReportWhiteList reportWhiteList = null;
                DataForGeneratingVatStatusReport data = new DataForGeneratingVatStatusReport(
                    new IdentyficationData(_subjectStatusProvider.SubjectName, nipForReport, regonForReport, krsForReport, _subjectStatusProvider.WorkingAddress, _subjectStatusProvider.ResidenceAddress),
                    _subjectStatusProvider.AccountNumber,
                    statusResult,
                    new RegistrationData(_subjectStatusProvider.RegistrationDate, _subjectStatusProvider.RegistrationDenialDate, _subjectStatusProvider.RegistractionDenialBasis, _subjectStatusProvider.RemovalDate, _subjectStatusProvider.RemovalBasis, _subjectStatusProvider.RestorationDate, _subjectStatusProvider.RestorationBasis),
                    new ReportInfo(_subjectStatusProvider.ReportDate, _subjectStatusProvider.QueryDate, _subjectStatusProvider.VatStatusResult.RequestId));

                // The report type follows the API method: a subject search gives a VAT status
                // report, and an account check gives an account-assignment report.
                if (_subjectStatusProvider.VatStatusApiMethod.IsSearchingSubject())
                    reportWhiteList = new ReportWhiteListVatStatus(data);
                else if (_subjectStatusProvider.VatStatusApiMethod.IsCheckingAccount())
                    reportWhiteList = new ReportWhiteListAccountSignedToSubject(data);

                // The initial success status is replaced by whatever the PDF helper returns.
                status = PdfHelper.StatusReportGenerate(reportWhiteList);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "Nie mogę wygenerować raportu";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status SubjectAddToDatabase()
        {
            Status status = new Status(true);

            try
            {
                // The flag is set by SubjectGetDataFromGus after a registry record arrives; while
                // it is false, the method does nothing and returns success.
                if (_subjectStatusProvider.SubjectCanBeAddedToDatabase)
                {
                    // Without a NIP there is nothing to check, so this is also a silent success.
                    if (string.IsNullOrEmpty(_subjectStatusProvider.SubjectNip))
                        return status;

                    // sprawdź czy kontrahent istnieje w bazie kontrahentów
                    Status statusSprawdzenia = Kontrahent.CheckIfEntityExistByNip(_subjectStatusProvider.SubjectNip, out bool _ex);
                    // A failed lookup is reported with the lookup's own message as details, and no
                    // window opens.
                    if (!statusSprawdzenia.Success)
                    {
                        status.Success = false;
                        status.Message = "Błąd podczas sprawdzania kontrahenta w bazie";
                        status.Details = statusSprawdzenia.Message;
                        return status;
                    }

                    // When the lookup's out flag is true, a failure with the NIP in the message is
                    // returned and the add window is not shown.
                    if (_ex)
                    {
                        status.Success = false;
                        status.Message = "Kontrahent o numerze NIP: " + _subjectStatusProvider.SubjectNip?.Trim() +
                            " nie istnieje w bazie kontrahentów";
                        return status;
                    }

                    // Opens in add mode, prefilled with the registry record and the white-list
                    // result held by the provider.
                    OknoBazaKontrahentow okno = new OknoBazaKontrahentow(TrybOknoBazaKontrahentow.DODAWANIE_KONTRAHENTA_DO_BAZY, BazaKontrahentowProject.Enums.RodzajDanychKontrahenta.DANE_KONTRAHENTA, _subjectStatusProvider.OknoGlowneAplikacja, _subjectStatusProvider.SubjectDataFromGus, _subjectStatusProvider.VatStatusResult)
                    {
                        Owner = _subjectStatusProvider.ParentWindow
                    };
                    okno.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Details = ex.ErrorInfo();
                status.Message = "Błąd podczas dodawania kontrahenta do bazy";
            }

            return status;
        }

        public StatusOperacji.Status SubjectGetDataFromGus()
        {
            Status _statusOperacji = new Status(true);

            try
            {
                // The proxy address is resolved before the switch, so a failure here lands in the
                // catch block even when no window would be opened.
                var url = AdresProxyGUS.GetWebServicesAddress().AbsoluteUri;
                WindowGetDataFromGUS window = null;
                // Searches and account checks by NIP send the typed NIP, those by REGON the typed
                // REGON. A search by bank account sends SubjectNip, the NIP that the white list
                // returned for the subject, since the registry takes no account number.
                switch (_subjectStatusProvider.VatStatusApiMethod)
                {
                    case VatStatusApiMethod.SEARCH_BY_NIP:
                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP:
                        window = new WindowGetDataFromGUS(url, _subjectStatusProvider.SearchedValue?.Trim(), SearchByEnum.Nip);
                        break;
                    case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON:
                    case VatStatusApiMethod.SEARCH_BY_REGON:
                        window = new WindowGetDataFromGUS(url, _subjectStatusProvider.SearchedValue?.Trim(), SearchByEnum.Regon);
                        break;
                    case VatStatusApiMethod.SEARCH_BY_ACCOUNT:
                        window = new WindowGetDataFromGUS(url, _subjectStatusProvider.SubjectNip?.Trim(), SearchByEnum.Nip);
                        break;
                    default:
                        break;
                }

                // Any API method not listed in the switch leaves the window null and ends with an
                // unchanged success status.
                if (window == null)
                    return _statusOperacji;

                window.Owner = _subjectStatusProvider.ParentWindow;
                window.ShowDialog();

                // A cancelled dialog counts as success, and the provider is left untouched.
                if (window.OperationCanceled)
                    return _statusOperacji;

                // From here on, the dialog's own status is the result.
                _statusOperacji = window.Status;
                if (!_statusOperacji.Success)
                    return _statusOperacji;

                Response estateStatus = window.Response;

                // Code is a string, so it is compared with the decimal form of the OK enum value
                // that ToString("D") produces.
                if (!estateStatus.Status || estateStatus.Code != StatusCode.OK.ToString("D"))
                {
                    _statusOperacji.Success = false;
                    _statusOperacji.Message = "Nie mogę pobrać danych z GUSu";
                    _statusOperacji.Details = estateStatus.Message;
                    return _statusOperacji;
                }

                //wczytaj dane z GUSU
                _subjectStatusProvider.SubjectDataFromGus = estateStatus.Data.FirstOrDefault();

                if (_subjectStatusProvider.SubjectDataFromGus != null)
                {
                    _subjectStatusProvider.SubjectName = _subjectStatusProvider.SubjectDataFromGus.Nazwa;

                    // This overwrites SubjectNip with the registry's NIP, which
                    // SubjectAddToDatabase later uses for its lookup.
                    _subjectStatusProvider.SubjectNip = _subjectStatusProvider.SubjectDataFromGus.Nip;

                    _subjectStatusProvider.SubjectRegon = _subjectStatusProvider.SubjectDataFromGus.Regon;

                    _subjectStatusProvider.SubjectCanBeAddedToDatabase = true;
                }
            }
            catch (Exception ex)
            {
                _statusOperacji.Success = false;
                _statusOperacji.Message = "Nie mogę pobrać danych z GUSu";
                _statusOperacji.Details = ex.ErrorInfo();
            }

            return _statusOperacji;
        }

        /// <summary>
        /// The result is signalled through kontrahent rather than the status: a cancelled dialog or
        /// an empty selection still returns success with kontrahent null.
        /// </summary>
        public StatusOperacji.Status KontrahentPobierz(out Kontrahent kontrahent)
        {
            Status status = new Status(true);
            // Assigned up front so the out parameter is set even if the window constructor throws.
            kontrahent = null;

            try
            {
                OknoBazaKontrahentow okno = new OknoBazaKontrahentow(TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU, BazaKontrahentowProject.Enums.RodzajDanychKontrahenta.DANE_KONTRAHENTA, _subjectStatusProvider.OknoGlowneAplikacja)
                {
                    Owner = _subjectStatusProvider.ParentWindow
                };

                var showDialog = okno.ShowDialog();

                // ShowDialog returns a nullable bool, so only an explicit true counts as a
                // confirmed choice.
                if (showDialog == true)
                {
                    if (okno.WybranyKontrahent != null)
                    {
                        kontrahent = okno.WybranyKontrahent;
                    }
                }
            }
            catch (Exception ex)
            {
                status.Message = "Nie mogę pobrać danych kontrahenta";
                status.Success = false;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }
    }
}
