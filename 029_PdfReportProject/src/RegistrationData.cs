/*
 * Immutable registration history of a VAT subject: three events (denial, removal, restoration)
 * each pair a date with a legal-basis text, plus the registration date.
 */
using System;

namespace PdfReportProject
{
    public class RegistrationData
    {
        /// <summary>
        /// The dates are formatted by DataForGeneratingVatStatusReport. The basis strings are
        /// printed as they are, with null or empty text shown as "-".
        /// </summary>
        public RegistrationData(DateTime? registrationDate, DateTime? registrationDenialDate, string registractionDenialBasis, DateTime? removalDate, string removalBasis, DateTime? restorationDate, string restorationBasis)
        {
            RegistrationDate = registrationDate;
            RegistrationDenialDate = registrationDenialDate;
            RegistractionDenialBasis = registractionDenialBasis;
            RemovalDate = removalDate;
            RemovalBasis = removalBasis;
            RestorationDate = restorationDate;
            RestorationBasis = restorationBasis;
        }

        public DateTime? RegistrationDate { get; }
        public DateTime? RegistrationDenialDate { get; }
        public string RegistractionDenialBasis { get; }
        public DateTime? RemovalDate { get; }
        public string RemovalBasis { get; }
        public DateTime? RestorationDate { get; }
        public string RestorationBasis { get; }
    }
}
