using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.Interfejsy;
using WzoryDrukowDrukowanie.Entities;

namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// The forms that a print takes from the opened package.
    /// </summary>
    public static partial class WydrukHelper
    {
        /// <summary>
        /// The opened forms of the package to print, in the package's order or sorted.
        /// </summary>
        public static List<ICalculationOpenedForm> GetListOfFormsToPrint(IGeneralFormsContainer paczka, DostawcaDrukow dostawcaDrukow, bool posortowane)
        {
            IEnumerable<IGeneralFormsContainerElement> elementy = posortowane ? paczka.GetPackageFormsSorted() : paczka.GetPackageForms();
            List<ICalculationOpenedForm> formularze = new List<ICalculationOpenedForm>();
            foreach (IGeneralFormsContainerElement element in elementy)
            {
                OtwartyDruk formularz = dostawcaDrukow.DrukPobierz(element.Id);
                if (formularz?.Druk != null)
                {
                    formularze.Add(formularz);
                }
            }

            return formularze;
        }

        /// <summary>
        /// The forms whose pages the document holds.
        /// </summary>
        public static List<Druk> GetFormsFromGeneratedDocument(FixedDocument dokument, DostawcaDrukow dostawcaDrukow)
        {
            if (dokument == null)
            {
                return new List<Druk>();
            }

            return dokument.Pages
                .Select(x => x.Tag as PageContentAdditionalInfo)
                .Where(x => x != null)
                .Select(x => x.IdDruku)
                .Distinct()
                .Select(id => dostawcaDrukow.DrukPobierz(id)?.Druk)
                .Where(x => x != null)
                .ToList();
        }
    }
}
