/*
 * Result of one VAT status check for a NIP, exposed through IVatStatusResult. It holds the
 * operation Status, a cancellation flag, the VAT and account status kinds, the checked account,
 * and the subject details copied from the response. Unlike Subject, the dates here are nullable
 * DateTime values.
 */
using System;
using System.Collections.Generic;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;
using StatusOperacji;

namespace CheckingVatStatus.Entitites
{
    /// <summary>
    /// Wynik sprawdzania statuse Vatu dla kontrahenta.
    /// RequestId - numer ID zwrócony przez MF (jako String !) (Pole opcjonalne)
    /// </summary>
    public class VatStatusResult : IVatStatusResult
    {
        public string Nip { get; set; }
        public Status Status { get; set; }
        /// <summary>
        /// When true, the check was cancelled; the other fields are then whatever was set before
        /// cancelling.
        /// </summary>
        public bool WasCanceled { get; set; }
        public VatStatusKind ResultStatusKind { get; set; }
        public AccountStatusKind AccountStatusKind { get; set; }
        public string RequestId { get; set; }
        public string ResultInfo { get; set; }

        public DateTime? ResultDate { get; set; }
        public DateTime? QueryDate { get; set; }
        public string AccountNumber { get; set; }
        public string ResultKrs { get; set; }
        public string WorkingAddress { get; set; }
        public string ResidenceAddress { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? RegistrationDenialDate { get; set; }
        public string RegistractionDenialBasis { get; set; }
        public DateTime? RemovalDate { get; set; }
        public string RemovalBasis { get; set; }
        public DateTime? RestorationDate { get; set; }
        public string RestorationBasis { get; set; }
        public List<string> ResultAccountNumbers { get; set; }

        /// <summary>
        /// Only Status is initialised. The enums start at their zero member, the dates start null,
        /// and ResultAccountNumbers starts null.
        /// </summary>
        public VatStatusResult()
        {
            Status = new Status(true);
        }
    }
}
