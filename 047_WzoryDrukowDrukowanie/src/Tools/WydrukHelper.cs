using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using DesignerCanvasProject;
using DrukProject;
using DrukProject.Enums;
using WzoryDrukowDrukowanie.Entities;
using WzoryDrukowDrukowanie.Entities.PrintSettings;
using WzoryDrukowDrukowanie.Enums;
using WzoryDrukowUstawienia.Enums;

namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// Lays out the pages of a printed document on the paper (scale, turn, alignment, footer) and leaves out or
    /// brings back their shading.
    /// </summary>
    public static partial class WydrukHelper
    {
        /// <summary>
        /// The frame of the printable area on a page.
        /// </summary>
        public static Border GetObramowanie(FixedPage strona) =>
            strona.Children.OfType<Border>().FirstOrDefault(x => ElementyNaStronieDruku.tlo.Equals(x.Tag));

        /// <summary>
        /// Prints every page at the given scale (in percent), placed by the alignment; a copy without an active
        /// commercial licence prints at the original size.
        /// </summary>
        public static void UstawOryginalnyRozmiarWydruku(FixedDocument dokument, PrintSettings printSettings, bool czyAplikacjaKomercyjnaJestAktywna, double skala, WyrownanieDrukuPoziome wyrownaniePoziome, WyrownanieDrukuPionowe wyrownaniePionowe)
        {
            if (dokument == null || printSettings == null)
            {
                return;
            }

            double skalaStrony = czyAplikacjaKomercyjnaJestAktywna ? skala / 100.0 : 1.0;
            foreach (PageContent pageContent in dokument.Pages)
            {
                UlozStrone(pageContent, printSettings, skalaStrony, skalaStrony, Udzial(wyrownaniePoziome), Udzial(wyrownaniePionowe));
            }
        }

        /// <summary>
        /// Fits every page into the printable area above the footer, keeping its proportions or not.
        /// </summary>
        public static void DopasujWydruk(FixedDocument dokument, PrintSettings printSettings, bool zachowajProporcje)
        {
            if (dokument == null || printSettings == null)
            {
                return;
            }

            foreach (PageContent pageContent in dokument.Pages)
            {
                FixedPage strona = pageContent.GetPageRoot(false);
                DesignerCanvas tresc = strona.Children.OfType<DesignerCanvas>().LastOrDefault();
                if (tresc == null)
                {
                    continue;
                }

                bool obrocona = CzyObrocona(pageContent, printSettings);
                Size obszar = ObszarUzytkownika(printSettings, obrocona);
                Label stopka = GetStopka(strona);
                double wysokoscStopki = stopka != null ? RozmiarUzytkownika(stopka, obrocona).Height : 0;

                double skalaX = obszar.Width / tresc.Width;
                double skalaY = (obszar.Height - wysokoscStopki) / tresc.Height;
                if (zachowajProporcje)
                {
                    skalaX = skalaY = Math.Min(skalaX, skalaY);
                }

                UlozStrone(pageContent, printSettings, skalaX, skalaY, 0, 0);
            }
        }

        /// <summary>
        /// Places the form and the footer of a page on the paper: the form scaled, turned a quarter to the left when
        /// a landscape page goes on upright paper (the preview turns it back), and aligned in the printable area
        /// (0 left or top, 0.5 middle, 1 right or bottom, as the reader of the paper sees it); the footer at the
        /// bottom left of the area; the frame of the area behind them. The margins (Margin) are left as they are.
        /// </summary>
        internal static void UlozStrone(PageContent pageContent, PrintSettings printSettings, double skalaX, double skalaY, double udzialX, double udzialY)
        {
            FixedPage strona = pageContent.GetPageRoot(false);
            bool obrocona = CzyObrocona(pageContent, printSettings);

            // The frame of the printable area goes behind the page's other elements.
            Border ramka = GetObramowanie(strona);
            if (ramka != null && strona.Children.IndexOf(ramka) > 0)
            {
                strona.Children.Remove(ramka);
                strona.Children.Insert(0, ramka);
            }

            RotateTransform obrot = new RotateTransform(obrocona ? -90.0 : 0.0);

            DesignerCanvas tresc = strona.Children.OfType<DesignerCanvas>().LastOrDefault();
            if (tresc != null)
            {
                TransformGroup przeksztalcenie = new TransformGroup();
                przeksztalcenie.Children.Add(new ScaleTransform(skalaX, skalaY));
                przeksztalcenie.Children.Add(obrot);
                tresc.LayoutTransform = przeksztalcenie;
                Umiesc(tresc, printSettings, obrocona, new Size(tresc.Width * skalaX, tresc.Height * skalaY), udzialX, udzialY);
            }

            Label stopka = GetStopka(strona);
            if (stopka != null)
            {
                stopka.LayoutTransform = obrot;
                Umiesc(stopka, printSettings, obrocona, RozmiarUzytkownika(stopka, obrocona), 0, 1);
            }
        }

        /// <summary>
        /// Leaves out of the pages every background and fill in one of the given colours or in the colour of the
        /// client application's fields, and returns what was left out so that it can be brought back.
        /// </summary>
        public static List<ElementZUsunietymZacieniowaniem> UsunZacieniowania(FixedDocument dokument, IEnumerable<Color> kolory, Color kolorTlaPol)
        {
            List<ElementZUsunietymZacieniowaniem> usuniete = new List<ElementZUsunietymZacieniowaniem>();
            if (dokument == null)
            {
                return usuniete;
            }

            List<Color> doUsuniecia = kolory.Concat(new[] { kolorTlaPol }).ToList();
            foreach (PageContent pageContent in dokument.Pages)
            {
                foreach (DependencyObject element in Elementy(pageContent.GetPageRoot(false)))
                {
                    DependencyProperty wlasciwosc = WlasciwoscTla(element);
                    SolidColorBrush tlo = wlasciwosc != null ? element.GetValue(wlasciwosc) as SolidColorBrush : null;
                    if (tlo != null && doUsuniecia.Any(kolor => kolor.R == tlo.Color.R && kolor.G == tlo.Color.G && kolor.B == tlo.Color.B))
                    {
                        usuniete.Add(new ElementZUsunietymZacieniowaniem { Element = element, Wlasciwosc = wlasciwosc, WartoscLokalna = element.ReadLocalValue(wlasciwosc) });
                        element.SetValue(wlasciwosc, Brushes.Transparent);
                    }
                }
            }

            return usuniete;
        }

        /// <summary>
        /// Brings back the shading that UsunZacieniowania left out.
        /// </summary>
        public static void PokazZacieniowania(FixedDocument dokument, List<ElementZUsunietymZacieniowaniem> usuniete)
        {
            if (dokument == null || usuniete == null)
            {
                return;
            }

            foreach (ElementZUsunietymZacieniowaniem element in usuniete)
            {
                if (element.WartoscLokalna == DependencyProperty.UnsetValue)
                {
                    element.Element.ClearValue(element.Wlasciwosc);
                }
                else
                {
                    element.Element.SetValue(element.Wlasciwosc, element.WartoscLokalna);
                }
            }
        }

        /// <summary>
        /// The shading colours of the forms that allow their shading to be left out (colour names or #ARGB;
        /// a value that is neither is skipped).
        /// </summary>
        public static List<Color> GetColorsToRemove(IEnumerable<Druk> formularze)
        {
            List<Color> kolory = new List<Color>();
            foreach (Druk druk in formularze.Where(x => x?.OpcjeWydruku != null && x.OpcjeWydruku.CzyUsuwacZacienienia && x.OpcjeWydruku.KoloryDoUsuniecia != null))
            {
                foreach (string nazwa in druk.OpcjeWydruku.KoloryDoUsuniecia)
                {
                    try
                    {
                        kolory.Add((Color)ColorConverter.ConvertFromString(nazwa));
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            return kolory;
        }

        /// <summary>
        /// Whether some page of the document comes from a form that allows its shading to be left out.
        /// </summary>
        public static bool CheckIfDocumentHasAbilityToRemoveBackgroud(FixedDocument dokument) =>
            dokument != null && dokument.Pages.Any(x => (x.Tag as PageContentAdditionalInfo)?.CzyUsuwacZacieniowania == true);

        private static Label GetStopka(FixedPage strona) =>
            strona.Children.OfType<Label>().LastOrDefault(x => ElementyNaStronieDruku.usuwalny.Equals(x.Tag));

        private static bool CzyObrocona(PageContent pageContent, PrintSettings printSettings) =>
            (pageContent.Tag as PageContentAdditionalInfo)?.OrientacjaStrony == OrientacjaStrony.Pozioma
            && printSettings.PageOrientation != PageOrientation.Landscape;

        private static double Udzial(WyrownanieDrukuPoziome wyrownanie) =>
            wyrownanie == WyrownanieDrukuPoziome.Lewy ? 0 : wyrownanie == WyrownanieDrukuPoziome.Srodek ? 0.5 : 1;

        private static double Udzial(WyrownanieDrukuPionowe wyrownanie) =>
            wyrownanie == WyrownanieDrukuPionowe.Gorny ? 0 : wyrownanie == WyrownanieDrukuPionowe.Srodek ? 0.5 : 1;

        /// <summary>
        /// The printable area as the reader of the paper sees it (its sides swapped on a turned page).
        /// </summary>
        private static Size ObszarUzytkownika(PrintSettings printSettings, bool obrocona) =>
            obrocona
                ? new Size(printSettings.ImageableAreaSize.Height, printSettings.ImageableAreaSize.Width)
                : printSettings.ImageableAreaSize;

        private static Size RozmiarUzytkownika(FrameworkElement element, bool obrocona)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size rozmiar = element.DesiredSize;
            return obrocona ? new Size(rozmiar.Height, rozmiar.Width) : rozmiar;
        }

        /// <summary>
        /// Sets the position on the page of an element of the given size (as the reader sees it), at the given share
        /// of the free room of the printable area. On a turned page the reader's left is the page's bottom and the
        /// reader's top is the page's left.
        /// </summary>
        private static void Umiesc(UIElement element, PrintSettings printSettings, bool obrocona, Size rozmiar, double udzialX, double udzialY)
        {
            Size obszar = ObszarUzytkownika(printSettings, obrocona);
            double wolneX = obszar.Width - rozmiar.Width;
            double x = udzialX * wolneX;
            double y = udzialY * (obszar.Height - rozmiar.Height);

            FixedPage.SetLeft(element, printSettings.ImageableAreaOrigin.X + (obrocona ? y : x));
            FixedPage.SetTop(element, printSettings.ImageableAreaOrigin.Y + (obrocona ? wolneX - x : y));
        }

        private static DependencyProperty WlasciwoscTla(DependencyObject element)
        {
            if (element is Shape)
            {
                return Shape.FillProperty;
            }

            if (element is Panel)
            {
                return Panel.BackgroundProperty;
            }

            if (element is Control)
            {
                return Control.BackgroundProperty;
            }

            if (element is Border)
            {
                return Border.BackgroundProperty;
            }

            return element is TextBlock ? TextBlock.BackgroundProperty : null;
        }

        private static IEnumerable<DependencyObject> Elementy(DependencyObject rodzic)
        {
            foreach (DependencyObject dziecko in LogicalTreeHelper.GetChildren(rodzic).OfType<DependencyObject>())
            {
                yield return dziecko;
                foreach (DependencyObject potomek in Elementy(dziecko))
                {
                    yield return potomek;
                }
            }
        }
    }
}
