/*
 * Polish error text for a failure while loading the subject list.
 */
namespace CheckingVatStatus.FlatFileVerification.Messages
{
    public static class SubjectsMessages
    {
        public static string GettingSubjectsError => "Podczas pobierania listy podmiotów wystąpił błąd.";
    }
}
