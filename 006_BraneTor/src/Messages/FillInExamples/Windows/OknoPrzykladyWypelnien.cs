using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraneTor.Kontrolki;
using DrukProject.Entities.Package;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Messages.FillInExamples.Windows
{
    /// <summary>
    /// The fill-in examples of a package form: the forms service lists the examples of the form's version
    /// (PobierzPrzykladyWypelnien); their names stand on the left (PoleListaWypelnien) and the chosen one is shown on the
    /// right. A form without examples, or an unreachable service, gets a line saying so.
    /// </summary>
    public class OknoPrzykladyWypelnien : Window, IDisposable
    {
        private readonly WebBrowser _przyklad = new WebBrowser();
        private NordazoDrukiPortTypeClient _klient;

        public OknoPrzykladyWypelnien(PackageForm packageForm)
        {
            Title = "Przykłady wypełnień: " + packageForm.NazwaSkrocona;
            Width = 1000;
            Height = 700;
            var panel = new DockPanel();
            Content = panel;

            PrzykladWypelnienia[] przyklady = null;
            string komunikat;
            try
            {
                _klient = DrukiWebServiceConnectionProxy.Instance.GetClient();
                PrzykladyWypelnien odpowiedz = _klient.PobierzPrzykladyWypelnien(new IdDrukIdWersja { IdDruk = packageForm.IdDrukSerwis, IdWersja = packageForm.IdWersjaSerwis });
                przyklady = odpowiedz?.Przyklady;
                komunikat = odpowiedz == null || odpowiedz.Status ? "Ten formularz nie ma przykładów wypełnień." : odpowiedz.Komunikat;
            }
            catch (Exception ex)
            {
                komunikat = ex.Message;
            }

            if (przyklady == null || !przyklady.Any())
            {
                panel.Children.Add(new TextBlock { Text = komunikat, Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap });
                return;
            }

            var lista = new PoleListaWypelnien(this, przyklady) { Width = 250 };
            DockPanel.SetDock(lista, Dock.Left);
            panel.Children.Add(lista);
            panel.Children.Add(_przyklad);
        }

        /// <summary>
        /// Shows the example chosen in the list.
        /// </summary>
        public void PrzykladWypelnieniaWczytaj(PrzykladWypelnienia przyklad)
        {
            if (!string.IsNullOrEmpty(przyklad?.Adres))
                _przyklad.Navigate(new Uri(przyklad.Adres));
        }

        /// <summary>
        /// Closes the forms-service client; the window itself stays as it is shown.
        /// </summary>
        public void Dispose()
        {
            if (_klient == null)
                return;
            try
            {
                _klient.Close();
            }
            catch
            {
                _klient.Abort();
            }
            _klient = null;
        }
    }
}
