using System.Windows.Documents;
using DostawcaDrukowProject.Entities;
using DrukProject.Entities.Package;
using WzoryDrukowDrukowanie.Entities.PrintSettings;

namespace WzoryDrukowDrukowanie.Interfaces
{
    /// <summary>
    /// The printing of a package that the program hands to its windows: the preview and print of the package's
    /// forms, the printer kept from the last print, and a document made ready for printing.
    /// </summary>
    public interface IDrukowanieWspolne
    {
        PrintJobPrinterSettings PrintJobPrinter { get; set; }

        FixedDocument Dokument { get; set; }

        void PackagePrint(Package package, OtwartyDruk otwartyDruk, DostawcaDrukow dostawcaDrukow, bool drukujInformacjaNordazo, bool czyWylaczoneDrukowanieStopki, bool rodzajAktywacjiDarmowy, bool aplikacjaJestKomercyjnaAktywna, string assemblyProdukt);
    }
}
