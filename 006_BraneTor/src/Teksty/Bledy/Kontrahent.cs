/*
 * Error texts for fetching customer data from GUS and creating a new customer database.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class Kontrahent
    { 
        public static string GettingDataFromGUSError { get { return Messages.bladPodczasPobieraniDanychZGUS; } }
        public static string FillingCustomerWithDataFromGUSError { get { return Messages.bladPodczasWypelaniaKontrahentaDanymiPobranymiZGus; } }
        /// <summary>
        /// Unlike its neighbours, this text is a literal rather than a Messages entry.
        /// </summary>
        public static string SelectingDataFromGUSError { get { return "Wystąpił błąd podczas wyboru danych pobranych z GUS."; } }
        public static string NowaBaza { get { return Messages.bladPodczasTworzeniaNowejBazyKontrahentow; } }
    }
}
