/*
 * Declares a read-write result record for a lookup keyed by a NIP string. It carries an outcome
 * status, a cancellation flag, two enum kinds, a request id, nullable dates, addresses, and
 * registration, removal and restoration details, with no logic of its own.
 */
using StatusOperacji;
using BazaKontrahentowProject.Enums;
using System;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Interfaces
{
    public interface IVatStatusResult
    {
        string Nip { get; set; }
        Status Status { get; set; }
        bool WasCanceled { get; set; }
        VatStatusKind ResultStatusKind { get; set; }
        AccountStatusKind AccountStatusKind { get; set; }
        string RequestId { get; set; }
        string ResultInfo { get; set; }
        DateTime? ResultDate { get; set; }
        DateTime? QueryDate { get; set; }
        string AccountNumber { get; set; }
        string ResultKrs { get; set; }
        string WorkingAddress { get; set; }
        string ResidenceAddress { get; set; }
        DateTime? RegistrationDate { get; set; }
        DateTime? RegistrationDenialDate { get; set; }
        string RegistractionDenialBasis { get; set; }
        DateTime? RemovalDate { get; set; }
        string RemovalBasis { get; set; }
        DateTime? RestorationDate { get; set; }
        string RestorationBasis { get; set;}
        /// <summary>
        /// This list sits alongside the single AccountNumber string, and the interface does not
        /// state how the two relate.
        /// </summary>
        List<string> ResultAccountNumbers { get; set; }
    }
}
