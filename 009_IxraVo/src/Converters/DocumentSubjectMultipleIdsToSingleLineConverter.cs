/*
 * Turns a Dokument into one line listing its subject's identifiers, separated by "; ". The generic
 * identifier comes first, but only when it differs from every specific number. After it come the
 * labelled NIP, REGON, KRS and PESEL values, in that order, each one only when it is not blank. A
 * null value or any value that is not a Dokument yields an empty string.
 */
using BazaKontrahentowProject.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace IxraVo.Converters
{
    [ValueConversion(typeof(Dokument), typeof(string))]
    public class DocumentSubjectMultipleIdsToSingleLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<string> parts = new List<string>();
            Dokument dokument = value as Dokument;
            if (dokument != null)
            {
                // The generic identifier is left out when it matches one of the specific numbers,
                // so it is not shown twice. For example, identifier "123", NIP "123" and REGON
                // "456" give "NIP: 123; REGON: 456".
                if (!string.IsNullOrWhiteSpace(dokument.IdentyfikatorPodatnika) &&
                    string.Compare(dokument.IdentyfikatorPodatnika, dokument.NumerNipPodatnika) != 0 &&
                    string.Compare(dokument.IdentyfikatorPodatnika, dokument.NumerKrsPodatnika) != 0 &&
                    string.Compare(dokument.IdentyfikatorPodatnika, dokument.NumerRegonPodatnika) != 0 &&
                    string.Compare(dokument.IdentyfikatorPodatnika, dokument.NumerPeselPodatnika) != 0)
                    parts.Add(dokument.IdentyfikatorPodatnika);
                if (!string.IsNullOrWhiteSpace(dokument.NumerNipPodatnika))
                    parts.Add("NIP: " + dokument.NumerNipPodatnika);
                if (!string.IsNullOrWhiteSpace(dokument.NumerRegonPodatnika))
                    parts.Add("REGON: " + dokument.NumerRegonPodatnika);
                if (!string.IsNullOrWhiteSpace(dokument.NumerKrsPodatnika))
                    parts.Add("KRS: " + dokument.NumerKrsPodatnika);
                if (!string.IsNullOrWhiteSpace(dokument.NumerPeselPodatnika))
                    parts.Add("PESEL: " + dokument.NumerPeselPodatnika);
            }
            // An empty list joins to an empty string, not null.
            return string.Join("; ", parts);
        }

        /// <summary>
        /// The conversion only goes one way: converting back always gives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
