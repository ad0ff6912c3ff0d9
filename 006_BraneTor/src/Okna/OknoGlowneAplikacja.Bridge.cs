// Temporary, not a part of the program: the main window OknoGlowneAplikacja is not in the build yet (issue 18),
// so this declares the class with the members that the contractor windows call, each as its piece declares it
// (.xaml.cs Restartuj, .7, .8, .9, .12, .16, .17, .18), so that those windows compile; IsClosing, which DatabaseUpdater
// calls, is declared in no piece; the zoom slider, scroll viewer and status bar that 006's SumatorHelper reads are
// elements of its XAML. None of them is run here. Delete this
// file when the main window's pieces come into the build.
using System;
using BraneTor.Okna.Kontrahenci;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : System.Windows.Window
    {
        public bool Restartuj { get; set; }

        internal System.Windows.Controls.Slider zoomSlider;
        internal System.Windows.Controls.ScrollViewer scrollViewer;
        internal System.Windows.Controls.Primitives.StatusBar statusBar1;

        internal bool CzyFunkcjaKomercyjnaDostepna(bool bezKomunikatu)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        internal void ImportDanychSubjektu()
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public bool BazaKontrahentowAktualizujSlowniki(out StatusOperacji.Status status, bool forceUpdate = false)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public StatusOperacji.Status BazaKontrahentowKonwertuj(OknoBazaKontrahentow oknoBazaKontrahentow, bool wymusKonwersje, bool zapiszKopie)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public void SprawdzAktualizacjeSlownikow(bool forceUpdate)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public void ShowConfigurationWindow(System.Windows.Window senderWindow)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public void ProgramAktualizacja()
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        public bool IsClosing()
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }
    }
}
