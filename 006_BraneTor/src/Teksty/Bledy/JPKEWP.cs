/*
 * Error texts for JPK_EWP records. Most come from Messages, while OpenedFormsProviderNotFound is a
 * literal in the code.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class JPKEWP
    {
        public static string SavingJPKEWPInDBFailed { get { return Messages.bladPodczasTworzeniaRekorduJPKEWPwBazieDanych; } }
        /// <summary>
        /// Expression-bodied literal, returned on each read and not drawn from Messages.
        /// </summary>
        public static string OpenedFormsProviderNotFound => "Nie znaleziono otwartych formularzy, z których można wypełnić dokument JPK_EWP.";

        public static string FillingDocumentFailed { get { return Messages.bladPodczasWypelnianiaDokumentuMetodaTekstowy_format1; } }
    }
}
