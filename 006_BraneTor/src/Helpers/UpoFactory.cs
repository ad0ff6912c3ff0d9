/*
 * Chooses and builds the UPO provider for a given UPO type. Every call creates a fresh file
 * downloader and a forms manager built on it and the application info. Each provider receives the
 * user settings directory, that forms manager and its own separate new downloader.
 */
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Interfaces;
using WzoryDrukowUstawienia;

namespace BraneTor.Helpers
{
    public class UpoFactory : IUpoFactory
    {
        /// <summary>
        /// Tworzy instancję dostawcy UPO na podstawie przekazanego typu.
        /// </summary>
        /// <param name="upoType">Rodzaj UPO.</param>
        /// <param name="applicationInfo">Informacje o aplikacji potrzebne do obsługi formularzy.</param>
        /// <returns>Instancja dostawcy UPO odpowiedniego typu.</returns>
        public IUpoProvider CreateUpoProvider(BazaKontrahentowProject.Enums.UpoType upoType, ApplicationInfo applicationInfo)
        {
            // Stays null for any UpoType not matched below, so callers get null for unsupported
            // types.
            IUpoProvider upoProvider = null;
            IFileDownloader fileDownloader = new FileDownloader();
            // Whichever provider is made shares this forms manager, but the downloader inside it
            // is not the one passed to the provider.
            IDocumentServerInfoProvider formsManager = new FormsManager(fileDownloader, applicationInfo);

            switch (upoType)
            {
                case BazaKontrahentowProject.Enums.UpoType.UPO_V6:
                    upoProvider = new Upo6Provider(Ustawienia.KatalogUstawieniaUzytkownika, formsManager, new FileDownloader());
                    break;


                case BazaKontrahentowProject.Enums.UpoType.UPO_FINANCIAL_STATEMENT:
                    upoProvider = new UpoFinancialStatementProvider(Ustawienia.KatalogUstawieniaUzytkownika, formsManager, new FileDownloader());
                    break;

                case BazaKontrahentowProject.Enums.UpoType.UPO_V7:
                    upoProvider = new Upo7Provider(Ustawienia.KatalogUstawieniaUzytkownika, formsManager, new FileDownloader());
                    break;
            }

            return upoProvider;
        }
    }
}
