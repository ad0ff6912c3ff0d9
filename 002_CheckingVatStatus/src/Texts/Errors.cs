/*
 * Read-only Polish error messages shown to the user. They cover failures to fetch subject data, to
 * connect to or get a response from the subject-list API server, and an empty response. They also
 * cover missing subject information from the Ministry of Finance API and a search with no results.
 * Each getter returns a fixed literal.
 */
namespace CheckingVatStatus.Texts
{
    public static class Errors
    {
        public static string GettingDataError
        {
            get { return "Podczas pobierania danych podmiotu wystąpił błąd."; }
        }

        public static string ApiConnectionError
        {
            get { return "Podczas próby połączenia z serwerem API Wykazu podmiotów wystąpił błąd."; }
        }

        public static string GettingResponseError
        {
            get { return "Podczas pobierania odpowiedzi z serwera API Wykazu podmiotów wystąpił błąd."; }
        }

        public static string NoContent
        {
            get { return "Zwrócona zawartość odpowiedzi jest pusta."; }
        }

        public static string GettingSubjectDataError
        {
            get { return "Nie uzyskano informacji o podmiocie z serwera API Ministerstwa Finansów. Nie można pobrać danych o statusie w VAT podatnika."; }
        }

        public static string NoResults
        {
            get { return "Brak wyników wyszukiwania podmiotu."; }
        }
    }
}
