/*
 * Fixed Polish error texts for invoices, covering a failed database lookup of invoice information
 * and a failed invoice deletion; each getter returns a constant literal.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Faktura
    {
        #region Properties

        public static string ErrorCheckingIfExist
        {
            get { return "Podczas pobierania informacji o fakturach w bazie danych wystąpił błąd."; }
        }

        public static string ErrorDeleting
        {
            get
            {
                return "Podczas usuwania faktury wystąpił błąd.";
            }
        }
      
        #endregion Properties
    }
}
