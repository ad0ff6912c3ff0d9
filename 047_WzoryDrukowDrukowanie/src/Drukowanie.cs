using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using DesignerCanvasProject;
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject;
using DrukProject.Enums;
using WzoryDrukowDrukowanie.Entities;
using WzoryDrukowDrukowanie.Entities.PrintSettings;
using WzoryDrukowDrukowanie.Enums;
using WzoryDrukowDrukowanie.Tools;
using WzoryDrukowMechanizmy;

namespace WzoryDrukowDrukowanie
{
    /// <summary>
    /// Builds the printed document of forms: one page of the printer's paper for each page of each form, holding the
    /// page's drawing with the values of its fields (a DesignerCanvas) and the footer, placed at the top left of the
    /// printable area at the original size.
    /// </summary>
    public class Drukowanie
    {
        /// <summary>
        /// The size of a form page whose drawing gives none: A4 in device-independent units.
        /// </summary>
        private static readonly Size RozmiarStronyA4 = new Size(793.7, 1122.5);

        private readonly PrintSettings ustawieniaWydruku;

        private readonly string tekstStopki;

        private readonly bool bezObrazowStron;

        /// <param name="ustawieniaWydruku">The printable area of the paper</param>
        /// <param name="tekstStopki">The footer of every page (none when empty)</param>
        /// <param name="bezObrazowStron">Print only the fields' values, without the pages' drawings</param>
        public Drukowanie(PrintSettings ustawieniaWydruku, string tekstStopki, bool bezObrazowStron)
        {
            this.ustawieniaWydruku = ustawieniaWydruku;
            this.tekstStopki = tekstStopki;
            this.bezObrazowStron = bezObrazowStron;
        }

        public FixedDocument DokumentGeneruj(IEnumerable<ICalculationOpenedForm> formularze)
        {
            FixedDocument dokument = new FixedDocument();
            Size rozmiarPapieru = new Size(
                ustawieniaWydruku.ImageableAreaSize.Width + 2.0 * ustawieniaWydruku.ImageableAreaOrigin.X,
                ustawieniaWydruku.ImageableAreaSize.Height + 2.0 * ustawieniaWydruku.ImageableAreaOrigin.Y);

            foreach (ICalculationOpenedForm formularz in formularze)
            {
                Druk druk = formularz.Druk;
                if (druk?.Strony == null)
                {
                    continue;
                }

                foreach (Strona strona in druk.Strony.OrderBy(x => x.Numer))
                {
                    FixedPage fixedPage = new FixedPage { Width = rozmiarPapieru.Width, Height = rozmiarPapieru.Height };
                    fixedPage.Children.Add(StronaGeneruj(druk, strona));
                    if (!string.IsNullOrEmpty(tekstStopki))
                    {
                        fixedPage.Children.Add(new Label { Content = tekstStopki, Tag = ElementyNaStronieDruku.usuwalny, FontSize = 9, Padding = new Thickness(0) });
                    }

                    PageContent pageContent = new PageContent
                    {
                        Tag = new PageContentAdditionalInfo
                        {
                            IdDruku = formularz.IdentyfikatorDruku,
                            PageNumber = strona.Numer,
                            OrientacjaStrony = strona.Orientacja,
                            CzyUsuwacZacieniowania = druk.OpcjeWydruku != null && druk.OpcjeWydruku.CzyUsuwacZacienienia,
                        }
                    };
                    ((IAddChild)pageContent).AddChild(fixedPage);
                    WydrukHelper.UlozStrone(pageContent, ustawieniaWydruku, 1.0, 1.0, 0, 0);
                    dokument.Pages.Add(pageContent);
                }
            }

            return dokument;
        }

        /// <summary>
        /// The page's drawing and its fields, shown read-only; a field is printed where its page has no slider set
        /// or the field is printable (the rule of the form's own navigation).
        /// </summary>
        private DesignerCanvas StronaGeneruj(Druk druk, Strona strona)
        {
            DesignerCanvas warstwa = new DesignerCanvas();
            Size rozmiar = strona.Orientacja == OrientacjaStrony.Pozioma
                ? new Size(RozmiarStronyA4.Height, RozmiarStronyA4.Width)
                : RozmiarStronyA4;

            Canvas obrazek = bezObrazowStron || string.IsNullOrEmpty(strona.Obrazek)
                ? null
                : StronaProgramMechanizmy.ObrazekPobierz(Path.Combine(druk.FormFilesDirectory ?? string.Empty, WzoryDrukowUstawienia.Ustawienia.KatalogStrony, strona.Obrazek));
            if (obrazek != null)
            {
                warstwa.Children.Add(obrazek);
                if (obrazek.Width > 0 && obrazek.Height > 0)
                {
                    rozmiar = new Size(obrazek.Width, obrazek.Height);
                }
            }

            warstwa.Width = rozmiar.Width;
            warstwa.Height = rozmiar.Height;

            foreach (Kontrolka kontrolka in strona.Kontrolki.Where(x => strona.SuwakAktywny == 0 || x.Printable))
            {
                UIElement element = KontrolkaProgramMechanizmy.UtworzCzystyUiElementAplikacjaKliencka(kontrolka, null);
                if (element != null)
                {
                    KontrolkaProgramMechanizmy.ControlConfigAppearance(element, kontrolka, true);
                    warstwa.Children.Add(element);
                }
            }

            return warstwa;
        }
    }
}
