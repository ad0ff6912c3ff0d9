/*
 * Compares and copies the correspondence half of a subject address against its main half through
 * static methods on ISubjectAddress. CopyDataToCorrespondenceAddress overwrites thirteen
 * correspondence fields with their main counterparts. SubjectCorrespondenceAddressWillBeOverrided
 * reads the same thirteen pairs in the same order and reports whether that copy would replace any
 * correspondence value that is already filled in. The private helpers share one rule: an unset
 * correspondence value (null or empty text, Kraje.Nieokreslony, Wojewodztwa.BRAK_DANYCH, or a null
 * dictionary value) never counts as a change. No state is kept between calls.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;
using ExceptionExtensionProject;
using System;
using System.Runtime.CompilerServices;
using StatusOperacji;

namespace BraneTor.SubjectAddressManager
{
    public abstract class SubjectAddressManager
    {
        /// <summary>
        /// Example: a correspondence value of Nieokreslony gives false whatever the main country
        /// is, while a set country that differs from main gives true.
        /// </summary>
        private static bool IsCountryChanged(Kraje correspondence, Kraje main)
        {
            if (correspondence == Kraje.Nieokreslony)
            {
                return false;
            }
            return correspondence != main;
        }

        private static bool IsVoivodeshipChanged(Wojewodztwa correspondence, Wojewodztwa main)
        {
            if (correspondence == Wojewodztwa.BRAK_DANYCH)
            {
                return false;
            }
            return correspondence != main;
        }

        /// <summary>
        /// Uses string inequality, which is ordinal and case-sensitive, so "Warszawa" against
        /// "warszawa" counts as changed, and so does any non-empty correspondence text against a
        /// null main.
        /// </summary>
        private static bool IsTextChanged(string correspondence, string main)
        {
            if (string.IsNullOrEmpty(correspondence))
            {
                return false;
            }
            return correspondence != main;
        }

        /// <summary>
        /// A set correspondence value against a null main counts as a change; when both are set, a
        /// difference in either Key or Value is enough.
        /// </summary>
        private static bool IsDictionaryValueChanged(DictionaryValue correspondence, DictionaryValue main)
        {
            if (correspondence == null)
            {
                return false;
            }
            if (main == null)
            {
                return true;
            }
            if (correspondence.Key != main.Key)
            {
                return true;
            }
            return correspondence.Value != main.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Status CopyDataToCorrespondenceAddress(ISubjectAddress subjectAddress)
        {
            // The status starts as success and only the catch turns it into a failure, so a null
            // address is a successful no-op.
            Status status = new Status(true);
            try
            {
                if (subjectAddress != null)
                {
                    // Each field is overwritten unconditionally, including with null, empty or
                    // unset main values; if a setter throws partway, fields copied before it stay
                    // changed and later ones are left as they were.
                    subjectAddress.UlicaKorespondencja = subjectAddress.Ulica;
                    subjectAddress.WojewodztwoKorespondencja = subjectAddress.Wojewodztwo;
                    subjectAddress.WojewodztwoKorespondencjaSlownik = subjectAddress.WojewodztwoSlownik;
                    subjectAddress.NumerDomuKorespondencja = subjectAddress.NumerDomu;
                    subjectAddress.NumerMieszkaniaKorespondencja = subjectAddress.NumerMieszkania;
                    subjectAddress.KodPocztowyKorespondencja = subjectAddress.KodPocztowy;
                    subjectAddress.PocztaKorespondencja = subjectAddress.Poczta;
                    subjectAddress.PowiatKorespondencja = subjectAddress.Powiat;
                    subjectAddress.MiejscowoscKorespondencja = subjectAddress.Miejscowosc;
                    subjectAddress.GminaKorespondencja = subjectAddress.Gmina;
                    subjectAddress.GminaKorespondencjaSlownik = subjectAddress.GminaSlownik;
                    subjectAddress.KrajKorespondencja = subjectAddress.Kraj;
                    subjectAddress.KrajKorespondencjaSlownik = subjectAddress.KrajSlownik;
                }
                return status;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the caller learns of it only through Success,
                // Message and Details on the returned status.
                status.Success = false;
                status.Message = "Wystąpił błąd podczas kopiowania danych do adresu korespondencyjnego.";
                status.Details = ExceptionExtension.ErrorInfo(ex);
                return status;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SubjectCorrespondenceAddressWillBeOverrided(ISubjectAddress subjectAddress)
        {
            // With no address there is nothing to override, so the result is false rather than an
            // exception.
            if (subjectAddress == null)
            {
                return false;
            }
            // The checks stop at the first difference. Example: with an empty correspondence
            // street but a correspondence postal code that differs from the main one, the street
            // check gives false and the postal-code check returns true.
            if (IsTextChanged(subjectAddress.UlicaKorespondencja, subjectAddress.Ulica))
            {
                return true;
            }
            if (IsVoivodeshipChanged(subjectAddress.WojewodztwoKorespondencja, subjectAddress.Wojewodztwo))
            {
                return true;
            }
            if (IsDictionaryValueChanged(subjectAddress.WojewodztwoKorespondencjaSlownik, subjectAddress.WojewodztwoSlownik))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.NumerDomuKorespondencja, subjectAddress.NumerDomu))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.NumerMieszkaniaKorespondencja, subjectAddress.NumerMieszkania))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.KodPocztowyKorespondencja, subjectAddress.KodPocztowy))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.PocztaKorespondencja, subjectAddress.Poczta))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.PowiatKorespondencja, subjectAddress.Powiat))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.MiejscowoscKorespondencja, subjectAddress.Miejscowosc))
            {
                return true;
            }
            if (IsTextChanged(subjectAddress.GminaKorespondencja, subjectAddress.Gmina))
            {
                return true;
            }
            if (IsDictionaryValueChanged(subjectAddress.GminaKorespondencjaSlownik, subjectAddress.GminaSlownik))
            {
                return true;
            }
            if (IsCountryChanged(subjectAddress.KrajKorespondencja, subjectAddress.Kraj))
            {
                return true;
            }
            // The country dictionary value decides the result only when every earlier pair either
            // matches or is unset on the correspondence side.
            return IsDictionaryValueChanged(subjectAddress.KrajKorespondencjaSlownik, subjectAddress.KrajSlownik);
        }
    }
}
