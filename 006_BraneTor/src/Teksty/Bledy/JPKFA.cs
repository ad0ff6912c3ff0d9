/*
 * Error texts for creating JPK_FA and JPK_PKPiR, reading the JPK_FA version, saving the record and
 * filling the document.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class JPKFA
    {
        public static string CreatingJPKFAFailed { get { return Messages.bladPodczasTworzeniaJPKFA; } }
        public static string GetingJpkFaVersionFailed { get { return Messages.bladPodczasPobieraniaWersjiJpkFa; } }
        public static string CreatingJPKPKPiRFailed { get { return Messages.bladPodczasTworzeniaJPKPKPiR; } }

        public static string SavingJPKFAInDBFailed { get { return Messages.bladPodczasTworzeniaRekorduJPKFAwBazieDanych; } }
        /// <summary>
        /// Shares its Messages entry with the FillingDocumentFailed properties of JPKEWP and
        /// JPKPKPiR.
        /// </summary>
        public static string FillingDocumentFailed { get { return Messages.bladPodczasWypelnianiaDokumentuMetodaTekstowy_format1; } }
    }
}
