/*
 * Shows a PDF in a WPF WebBrowser control. It builds a local file path in the user settings folder
 * and a remote address from settings, and downloads the file once. It then navigates to the local
 * copy, or to the remote address if the download failed. Both public methods share PobierzPlik,
 * which treats an existing local file as already available.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Controls;
using HCIh0Qq1KDH3is9iXO;
using StatusOperacji;
using WzoryDrukowUstawienia;

namespace IxraVo
{
    internal class PodgladUpo
    {
        public static Status WyswietlUpo(string identyfikator, WebBrowser przegladarka)
        {
            Status status = new Status();
            // A null or empty identifier returns a failed status with a message and leaves the
            // browser untouched.
            if (string.IsNullOrEmpty(identyfikator))
            {
                status.Success = false;
                status.Message = vyPh0gH6FgDb4NWGEa.pdnSL4pt58(17984);
                return status;
            }

            // The identifier sits between two fixed strings in the file name, so each identifier
            // gets its own local file.
            string sciezka = Path.Combine(Ustawienia.KatalogUstawieniaUzytkownika, vyPh0gH6FgDb4NWGEa.pdnSL4pt58(17958) + identyfikator + vyPh0gH6FgDb4NWGEa.pdnSL4pt58(17972));
            Uri adresPliku = new Uri(sciezka);
            // The identifier fills the format items of the configured address.
            string adres = string.Format(Ustawienia.AdresUpoPdf, identyfikator);

            status = PobierzPlik(adres, sciezka);
            if (status.Success)
            {
                przegladarka.Navigate(adresPliku);
            }
            else
            {
                // The browser loads the remote address directly, while the returned status stays
                // failed.
                przegladarka.Navigate(adres);
            }
            return status;
        }

        public static Status WyswietlUpoJpk(WebBrowser przegladarka)
        {
            // The file name is fixed, so every call reuses the same local file.
            string sciezka = Path.Combine(Ustawienia.KatalogUstawieniaUzytkownika, vyPh0gH6FgDb4NWGEa.pdnSL4pt58(18024));
            Uri adresPliku = new Uri(sciezka);
            string adres = Ustawienia.AdresUpoPdfJPK;

            Status status = PobierzPlik(adres, sciezka);
            if (status.Success)
            {
                przegladarka.Navigate(adresPliku);
                return status;
            }
            przegladarka.Navigate(adres);
            return status;
        }

        private static Status PobierzPlik(string adres, string sciezka)
        {
            Status status = new Status();
            // If the file exists, it counts as success without a download, so each file is fetched
            // at most once while it stays on disk.
            if (File.Exists(sciezka))
            {
                status.Success = true;
                return status;
            }

            try
            {
                using (WebClient klient = new WebClient())
                {
                    // Any exception here, from the network or the disk, is reported only as
                    // Success false, with no message set.
                    klient.DownloadFile(adres, sciezka);
                }
                status.Success = true;
            }
            catch (Exception)
            {
                status.Success = false;
            }
            return status;
        }
    }
}
