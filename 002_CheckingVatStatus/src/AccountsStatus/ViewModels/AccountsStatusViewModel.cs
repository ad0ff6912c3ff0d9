using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.AccountsStatus.Converters;
using Nordazo.WpfCommandsApi;
using PdfReportProject;
using EksportDrukow;
using StatusOperacji;

namespace CheckingVatStatus.AccountsStatus.ViewModels
{
    /// <summary>
    /// The report after the flat-file check: the contractors whose bank account status was verified,
    /// each openable through subjectOpen by its id, and the PDF report of them.
    /// </summary>
    public class AccountsStatusViewModel
    {
        private readonly Action<int> subjectOpen;

        public AccountsStatusViewModel(Action<int> subjectOpen)
        {
            this.subjectOpen = subjectOpen;

            List<Kontrahent> subjects;
            // GetSubjectList fills the list through the out argument and returns the load status.
            // A null list becomes empty, so the window still opens and reports the status.
            // Contractors with no status record, or with BRAK_DANYCH, are left out of the list and
            // so out of the report.
            Status = KontrahentHelper.GetSubjectList(out subjects);
            Subjects = (subjects ?? new List<Kontrahent>())
                .Where(s => s.KontrahentStatusKonta != null && s.KontrahentStatusKonta.StatusKontaPodatnikaVat != AccountStatusKind.BRAK_DANYCH)
                .ToList();
        }

        public Status Status { get; }

        public List<Kontrahent> Subjects { get; }

        public Kontrahent SelectedSubject { get; set; }

        /// <summary>
        /// The can-execute check keeps the command disabled while no row is selected, so
        /// SelectedSubject.Id is only read with a selection.
        /// </summary>
        public ICommand OpenSubjectCommand => new RelayCommand(param => subjectOpen?.Invoke(SelectedSubject.Id), param => SelectedSubject != null);

        public Status CreateReport(string pdfFilePath)
        {
            // Every contractor in Subjects has KontrahentStatusKonta set, because of the
            // constructor's filter. The status text comes from the enum member's field, passed to
            // the converter. The last column is true only for RACHUNEK_PRZYPISANY_DO_PODATNIKA.
            var rows = Subjects.Select(s => new DataForGeneratingAccountsStatusReport(
                s.NazwaPelnaKontrahenta,
                s.Nip,
                s.BankAccountNumber,
                s.KontrahentStatusKonta.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat,
                AccountResultFromDescriptionConverter.PobierzDescription(typeof(AccountStatusKind).GetField(s.KontrahentStatusKonta.StatusKontaPodatnikaVat.ToString())),
                s.KontrahentStatusKonta.StatusKontaPodatnikaVat == AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA)).ToList();

            return new PdfGenerator().CreatePdfFileStatusReport(pdfFilePath, new ReportAccountsStatus(rows));
        }
    }
}
