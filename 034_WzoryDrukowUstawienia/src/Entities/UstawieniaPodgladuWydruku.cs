using System;
using System.Collections.Generic;
using System.Linq;
using WzoryDrukowUstawienia.Enums;
using WzoryDrukowUstawienia.Konfiguracja;

namespace WzoryDrukowUstawienia.Entities
{
    /// <summary>
    /// The settings of the print preview: which pages are printed and the margins of each page of each form,
    /// over the user's printing settings (scaling, alignment, shading and the common margins), which the user
    /// configuration keeps. Only an active commercial licence works on the user's settings; otherwise the preview
    /// starts from the defaults and keeps nothing it changes.
    /// </summary>
    public class UstawieniaPodgladuWydruku
    {
        private readonly UstawieniaDrukowania ustawieniaDrukowania;

        private readonly List<PrintPageSettings> ustawieniaStron = new List<PrintPageSettings>();

        public UstawieniaPodgladuWydruku(UstawieniaDrukowania ustawieniaDrukowania, bool aplikacjaJestKomercyjnaAktywna)
        {
            this.ustawieniaDrukowania = aplikacjaJestKomercyjnaAktywna && ustawieniaDrukowania != null
                ? ustawieniaDrukowania
                : new UstawieniaDrukowania();
        }

        public CoDrukowac CoDrukowac { get; set; } = CoDrukowac.Wszystkie;

        public bool CzyDrukowacZacieniowania
        {
            get { return ustawieniaDrukowania.PrintFills; }
            set { ustawieniaDrukowania.PrintFills = value; }
        }

        public TrybSkalowania RodzajSkalowania => ustawieniaDrukowania.TrybSkalowania;

        public WyrownanieDrukuPionowe WyrownanieDrukuPionowe => ustawieniaDrukowania.WyrownanieDrukuPionowe;

        public WyrownanieDrukuPoziome WyrownanieDrukuPoziome => ustawieniaDrukowania.WyrownanieDrukuPoziome;

        public double MarginLeftInPrintPreviewWindow { get; set; }

        public double MarginTopInPrintPreviewWindow { get; set; }

        public bool PageSettingsExists(Guid idDruku, int numerStrony) => GetPageSettings(idDruku, numerStrony) != null;

        /// <summary>
        /// Adds a page of a form with the common margins.
        /// </summary>
        public void AddFormPage(Guid idDruku, int numerStrony)
        {
            ustawieniaStron.Add(new PrintPageSettings
            {
                IdDruku = idDruku,
                PageNumber = numerStrony,
                MarginLeft = ustawieniaDrukowania.MarginesLewy,
                MarginTop = ustawieniaDrukowania.MarginesGorny,
            });
        }

        public PrintPageSettings GetPageSettings(Guid idDruku, int numerStrony) =>
            ustawieniaStron.FirstOrDefault(x => x.IdDruku == idDruku && x.PageNumber == numerStrony);

        public IEnumerable<Guid> GetDefinedFormsId() => ustawieniaStron.Select(x => x.IdDruku).Distinct().ToList();

        public void RemoveFormPages(Guid idDruku) => ustawieniaStron.RemoveAll(x => x.IdDruku == idDruku);

        /// <summary>
        /// Sets the margin of one page of a form.
        /// </summary>
        public void SetupMargin(Guid idDruku, int numerStrony, RodzajMarginesu rodzajMarginesu, int wartosc)
        {
            PrintPageSettings strona = GetPageSettings(idDruku, numerStrony);
            if (strona != null)
            {
                UstawMargines(strona, rodzajMarginesu, wartosc);
            }
        }

        /// <summary>
        /// Sets the margin of every page and the common margin that new pages start with.
        /// </summary>
        public void SetupMargin(RodzajMarginesu rodzajMarginesu, int wartosc)
        {
            if (rodzajMarginesu == RodzajMarginesu.Lewy)
            {
                ustawieniaDrukowania.MarginesLewy = wartosc;
            }
            else
            {
                ustawieniaDrukowania.MarginesGorny = wartosc;
            }

            ustawieniaStron.ForEach(strona => UstawMargines(strona, rodzajMarginesu, wartosc));
        }

        private static void UstawMargines(PrintPageSettings strona, RodzajMarginesu rodzajMarginesu, int wartosc)
        {
            if (rodzajMarginesu == RodzajMarginesu.Lewy)
            {
                strona.MarginLeft = wartosc;
            }
            else
            {
                strona.MarginTop = wartosc;
            }
        }
    }
}
