/*
 * Fixed Polish error texts for PKPiR documents: a failed database lookup of PKPiR information and
 * a failed document deletion, worded the same as EWP.ErrorDeleting.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class PKPiR
    {
        #region Properties

        public static string ErrorCheckingIfExist
        {
            get { return "Podczas pobierania informacji o PKPiR w bazie danych wystąpił błąd."; }
        }

        public static string ErrorDeleting
        {
            get
            {
                return "Podczas usuwania dokumentu wystąpił błąd.";
            }
        }
      
        #endregion Properties
    }
}
