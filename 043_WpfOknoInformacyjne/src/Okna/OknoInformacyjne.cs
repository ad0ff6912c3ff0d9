using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WpfOknoInformacyjne.Enums;
using WpfOknoInformacyjne.Interfaces;

namespace WpfOknoInformacyjne.Okna
{
    /// <summary>
    /// Shows a notice over the given area of its owner, after the notice's start delay, and
    /// closes itself after its duration. NiePokazujWiecej holds the user's "don't show again".
    /// </summary>
    public class OknoInformacyjne : Window
    {
        private readonly CheckBox _niePokazujWiecej;

        public IKomunikat Komunikat { get; }

        public bool NiePokazujWiecej => _niePokazujWiecej.IsChecked == true;

        public OknoInformacyjne(IKomunikat komunikat, Window wlasciciel, FrameworkElement obszar)
        {
            Komunikat = komunikat;
            Owner = wlasciciel;
            Title = komunikat.OknoTytul;
            // A zero or negative size from the notice gives the default 400 by 300.
            Width = komunikat.OknoSzerokosc > 0 ? komunikat.OknoSzerokosc : 400;
            Height = komunikat.OknoWysokosc > 0 ? komunikat.OknoWysokosc : 300;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;

            var tresc = new WebBrowser();
            // A Url source with no address falls back to the text, and with no text either an
            // empty page is shown.
            if (komunikat.ZrodloTresciEnum == ZrodloTresci.Url && !string.IsNullOrEmpty(komunikat.Url))
                tresc.Navigate(new Uri(komunikat.Url));
            else
                tresc.NavigateToString(string.IsNullOrEmpty(komunikat.Tresc) ? "<html/>" : komunikat.Tresc);

            _niePokazujWiecej = new CheckBox { Content = "Nie pokazuj więcej", Margin = new Thickness(5) };
            // IsCancel lets Esc press this button too, so Esc also closes the window.
            var zamknij = new Button { Content = "Zamknij", MinWidth = 80, Margin = new Thickness(5), IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right };
            zamknij.Click += (s, e) => Close();

            var dol = new DockPanel();
            // Docked children go first; the last child added fills what is left. So here the
            // checkbox takes the space left of the button, and below the browser fills all above
            // the bottom bar.
            DockPanel.SetDock(zamknij, Dock.Right);
            dol.Children.Add(zamknij);
            dol.Children.Add(_niePokazujWiecej);
            var panel = new DockPanel();
            DockPanel.SetDock(dol, Dock.Bottom);
            panel.Children.Add(dol);
            panel.Children.Add(tresc);
            Content = panel;

            WindowStartupLocation = WindowStartupLocation.Manual;
            // The position is set on Loaded because ActualWidth and ActualHeight are known only
            // after layout. With no area the owner is used.
            Loaded += (s, e) => UstawPozycje(obszar ?? (FrameworkElement)wlasciciel);

            // With a start of zero or less the window is shown at once, still inside the
            // constructor.
            Uruchom(komunikat.CzasStart, Show);
            // Both delays count from construction, so the window stays CzasTrwania seconds: start
            // 5 and duration 10 show it at 5 s and close it at 15 s. A duration of zero or less
            // leaves it open until the user closes it.
            if (komunikat.CzasTrwania > 0)
                Uruchom(komunikat.CzasStart + komunikat.CzasTrwania, () => { if (IsVisible) Close(); });
        }

        private void UstawPozycje(FrameworkElement obszar)
        {
            // With no area, or a hidden one, the window keeps the place it would have had.
            if (obszar == null || !obszar.IsVisible)
                return;
            Point lewyGorny = obszar.PointToScreen(new Point(0, 0));
            if (Komunikat.OknoPozycjaEnum == Pozycja.PrawyDolnyRog)
            {
                Left = lewyGorny.X + obszar.ActualWidth - ActualWidth;
                Top = lewyGorny.Y + obszar.ActualHeight - ActualHeight;
            }
            else
            {
                // Centred: an area 800 wide at x 100 and a window 400 wide give Left = 100 + (800
                // - 400) / 2 = 300.
                Left = lewyGorny.X + (obszar.ActualWidth - ActualWidth) / 2;
                Top = lewyGorny.Y + (obszar.ActualHeight - ActualHeight) / 2;
            }
        }

        private static void Uruchom(int sekundy, Action akcja)
        {
            if (sekundy <= 0)
            {
                akcja();
                return;
            }
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(sekundy) };
            // The timer stops on its first tick, so the action runs once.
            timer.Tick += (s, e) => { timer.Stop(); akcja(); };
            timer.Start();
        }
    }
}
