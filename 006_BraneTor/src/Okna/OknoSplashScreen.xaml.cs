/*
 * Shows a splash window with an advertisement image, but only when the image loads with a positive
 * size. pobierzReklame builds the image from a link and returns null on any failure;
 * WyswietlReklame checks that result, sizes the Reklama control to it and then calls Show.
 */
using BraneTor.Kontrolki;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Reflection;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoSplashScreen.xaml
    /// </summary>
    public partial class OknoSplashScreen : Window
    {
        public OknoSplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wyświetla reklamę
        /// </summary>
        internal void WyswietlReklame()
        {
            try
            {
                var reklama = pobierzReklame();
                // A null result, missing image, or zero width or height leaves the window unshown.
                if (reklama != null && reklama.Image != null && reklama.Width > 0 && reklama.Height > 0)
                {
                    Reklama.Width = reklama.Width;
                    Reklama.Height = reklama.Height;
                    Reklama.Source = reklama.Image;
                    this.Show();
                }
            }
            catch (Exception)
            {
                // Any failure while sizing or showing collapses the window instead of propagating.
                this.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private PoleReklamaObrazek pobierzReklame()
        {
            try
            {
                // The absolute link is the calling assembly's name followed by the offline splash
                // link setting.
                var link = string.Concat("", Assembly.GetCallingAssembly().GetName().Name, "", UstawieniaProgram.LinkSplashScreenOffLine);
                var obraz = new BitmapImage(new Uri(link, UriKind.Absolute));
                // The casts drop fractional width and height.
                var szerokosc = (int)obraz.Width;
                var wysokosc = (int)obraz.Height;

                return new PoleReklamaObrazek() { Image = obraz, Width = szerokosc, Height = wysokosc };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
