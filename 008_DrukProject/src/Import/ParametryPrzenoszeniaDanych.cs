
/*
 * Carries two settable choices for a data transfer, its target and a balance-import option, with
 * no validation or change notification.
 */
namespace DrukProject.Import
{
    public class ParametryPrzenoszeniaDanych
    {
        #region Properties
        public CelPrzenoszeniaDanych CelPrzenoszenia { get; set; }

        public BilansImportOpcja BilansImportOpcja { get; set; }

        #endregion

        #region Construction and destruction
        public ParametryPrzenoszeniaDanych()
        {
        }
        #endregion
    }
}
