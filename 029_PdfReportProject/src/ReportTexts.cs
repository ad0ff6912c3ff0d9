/*
 * Fixed Polish labels for the left column of the two single-subject reports. Both reports start
 * with the service-name row built from ServiceNameTitle and ServiceName. The registration, KRS,
 * VAT-status and query-id labels are used only by the VAT report. AccountStatus is used only by
 * the bank-account report. The multi-subject accounts report uses its own column headers instead.
 */
namespace PdfReportProject
{
    public static class ReportTexts
    {
        public static string ServiceName => "Wykaz podatników VAT";
        public static string ServiceNameTitle => "Nazwa usługi:";

        //nagłówki pól raportu
        public static string Subject => "Podmiot:";
        public static string Nip => "NIP:";
        public static string Regon => "Regon:";
        public static string Krs => "KRS:";
        public static string AccountNumber => "Numer konta:";
        public static string VatStatus => "Status podmiotu w VAT: (wg stanu na dzień sprawdzenia)";
        public static string RegistrationDate => "Data rejestracji jako podatnika VAT:";
        public static string RegistrationDenialDate => "Data odmowy rejestracji jako podatnika VAT:";
        public static string RegistrationDenialBasis => "Podstawa prawna odmowy rejestracji:";
        public static string RemovalDate => "Data wykreślenia rejestracji jako podatnika VAT:";
        public static string RemovalBasis => "Podstawa prawna wykreślenia:";
        public static string RegistrationRestorationDate => "Data przywrócenia rejestracji jako podatnika VAT:";
        public static string RegistrationRestorationBasis => "Podstawa prawna przywrócenia:";
        public static string AccountStatus => "Status rachunku bankowego:";
        public static string ReportDate => "Stan na dzień:";
        public static string QueryDate => "Data sprawdzenia:";
        public static string QueryId => "Identyfikator wyszukiwania:";
    }
}
