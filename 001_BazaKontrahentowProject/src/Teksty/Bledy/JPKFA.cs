/*
 * Holds one Polish error message, shown when reading information about statements from the
 * database fails.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class JPKFA
    {
        #region Properties

        public static string ErrorCheckingIfExist
        {
            get { return "Podczas pobierania informacji o zestawieniach w bazie danych wystąpił błąd."; }
        }

        #endregion Properties
    }
}
