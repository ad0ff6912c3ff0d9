/*
 * Polish texts for the module's welcome step: an introduction, messages for whether verification
 * can go on, labels for subject counts and an error for a failed lookup.
 */
namespace CheckingVatStatus.FlatFileVerification.Messages
{
    public static class WelcomeStepMessages
    {
        public static string WelcomeMessage => "Witamy w module programu pozwalającym na potwierdzenie rachunków bankowych kontrahentów zapisanych w bazie podmiotów. Weryfikacja odbywa się na podstawie numeru NIP i rachunku bankowego kontrahenta z użyciem pliku płaskiego udostępnionego przez Ministerstwo Finansów.";

        public static string WelcomeMessageCanContinue => "W kolejnych krokach zostanie przeprowadzona aktualizacja danych podmiotów zapisanych w bazie danych na podstawie danych udostępnionych przez Ministerstwo Finansów.";

        public static string WelcomeMessageCanNotContinue => "W bazie danych nie wykryto podmiotów wymagających weryfikacji rachunku bankowego.";

        public static string NumberOfAllSubjects => "Liczba podmiotów w bazie:";

        public static string NumberOfSubjectsThatAccountCantBeChecked => "Liczba podmiotów z brakiem możliwości weryfikacji numeru rachunku bankowego (brak\u00A0NIP\u00A0lub\u00A0rachunku\u00A0bankowego):";

        public static string NumberOfSubjectsThatWasWerified => "Liczba podmiotów ze zweryfikowanym rachunkiem bankowym:";

        public static string NumberOfSubjectsNeedToBeVerified => "Liczba podmiotów wymagających weryfikacji rachunku bankowego:";

        public static string GettingInfoFailed => "Podczas pobierania informacji o podmiotach wystąpił błąd.";

        public static string MessegeContinue => "Aby kontynuować kliknij przycisk Dalej.";
    }
}
