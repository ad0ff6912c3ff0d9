/*
 * Fixed Polish message shown when the database has no contractors with a verified bank account
 * status.
 */
namespace CheckingVatStatus.AccountsStatus.Messages
{
    public static class Informations
    {
        public static string ThereAreNoSubjectsToCheck => "W bazie podmiotów nie znaleziono kontrahentów z zweryfikowanym statusem rachunku bankowego.";
    }
}
