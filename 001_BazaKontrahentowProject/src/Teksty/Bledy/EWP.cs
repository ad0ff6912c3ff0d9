/*
 * Supplies fixed Polish error texts for EWP documents: one for a failed document delete and one
 * for a failed lookup of EWP information in the database.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class EWP
    {
        #region Properties

        public static string ErrorDeleting
        {
            get
            {
                return "Podczas usuwania dokumentu wystąpił błąd.";
            }
        }

        public static string ErrorCheckingIfExist
        {
            get { return "Podczas pobierania informacji o EWP w bazie danych wystąpił błąd."; }
        }
        
        #endregion Properties
    }
}
