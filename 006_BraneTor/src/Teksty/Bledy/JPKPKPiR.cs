/*
 * Error texts for the PKPiR variant of JPK, reusing the filling and creation messages that JPKFA
 * also exposes.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class JPKPKPiR
    {
        /// <summary>
        /// Returns the PKPiR record-creation entry, distinct from the JPK_FA one used by JPKFA.
        /// </summary>
        public static string SavingJPKFAInDBFailed { get { return Messages.bladPodczasTworzeniaRekorduJPKPKPiRwBazieDanych; } }
        public static string FillingDocumentFailed { get { return Messages.bladPodczasWypelnianiaDokumentuMetodaTekstowy_format1; } }
        public static string CreatingJPKPKPiRFailed { get { return Messages.bladPodczasTworzeniaJPKPKPiR; } }
    }
}
