/*
 * Contract for a subject whose VAT and account status is looked up. It carries identifying
 * numbers, addresses, registration and removal dates with their bases, data from GUS, and the
 * lookup result. It also exposes the parent and main windows for dialogs, and a DataReset method
 * that clears the state.
 */
using System;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.Enums;
using CheckingVatStatus.Entitites;
using BazaKontrahentowProject.Entities;
using BraneTor.Okna;
using GUSApiManager.Entities;
using System.Collections.ObjectModel;
using System.Windows;

namespace BraneTor.WykazPodatnikow.Interfaces
{
    public interface ISubjectStatusProvide
    {
        #region Properties

        /// <summary>
        /// Nothing in the contract ties this list to SubjectHaveAccountNumbers, so implementers
        /// must keep the two consistent.
        /// </summary>
        ObservableCollection<string> AccountNumbers { get; set; }

        bool SubjectHaveAccountNumbers { get; set; }

        VatStatusApiMethod VatStatusApiMethod { get; set; }

        Window ParentWindow { get; }

        string SearchedValue { get; set; }

        string SubjectName { get; set; }

        string SubjectNip { get; set; }

        string SubjectRegon { get; set; }

        string SubjectKrs { get; set; }

        string AccountNumber { get; set; }

        bool SubjectCanBeAddedToDatabase { get; set; }

        Data SubjectDataFromGus { get; set; }

        /// <summary>
        /// ReportDate is nullable while QueryDate is not, so only the report date can be absent.
        /// </summary>
        DateTime? ReportDate { get; set; }

        DateTime QueryDate { get; set; }

        VatStatusResult VatStatusResult { get; set; }

        OknoGlowneAplikacja OknoGlowneAplikacja { get; }

        AccountStatusKind AccountStatus { get; set; }

        bool FieldsCanBeEdited { get; set; }

        bool ThereAreStatus { get; set; }

        VatStatusKind VatStatus { get; set; }

        string WorkingAddress { get; set; }

        string ResidenceAddress { get; set; }

        Nullable<DateTime> RegistrationDate { get; set; }

        Nullable<DateTime> RegistrationDenialDate { get; set; }

        string RegistractionDenialBasis { get; set; }

        Nullable<DateTime> RemovalDate { get; set; }

        string RemovalBasis { get; set; }

        Nullable<DateTime> RestorationDate { get; set; }

        string RestorationBasis { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// This has the same signature as IManageModels.DataReset, but this interface does not
        /// extend that one.
        /// </summary>
        void DataReset();
        
        #endregion
    }
}
