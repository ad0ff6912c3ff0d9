// ApplicationUpdateChecker (the maker's update checker; not in the sources): the program's version, the check of the newest
// version that the update server announces, and the download of its installer, as the program's windows call them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml.Linq;
using ApplicationUpdateChecker.Entities;
using ApplicationUpdateChecker.Interfaces;

namespace ApplicationUpdateChecker
{
    /// <summary>
    /// The update server gives the newest version at the version-information address, as XML:
    /// <c>&lt;AktualizacjaInfo&gt;&lt;NumerWersji&gt;&lt;Sciezka&gt;[&lt;NumerWersjiBazyDanych&gt;]</c>, Sciezka being the
    /// installer's address (relative to the application address or absolute). The results go to the window on its dispatcher.
    /// </summary>
    public class AktualizacjaAplikacji
    {
        private readonly IAktualizacjaCheckWindow okno;
        private readonly string adresAplikacji;
        private readonly string adresInformacjiOWersji;

        public AktualizacjaAplikacji(IAktualizacjaCheckWindow okno, string adresAplikacji, string adresInformacjiOWersji)
        {
            this.okno = okno;
            this.adresAplikacji = adresAplikacji;
            this.adresInformacjiOWersji = adresInformacjiOWersji;
        }

        /// <summary>
        /// The version of the running program (its entry assembly).
        /// </summary>
        public static Version AktualnaWersja => Assembly.GetEntryAssembly().GetName().Version;

        /// <summary>
        /// Asks the update server in the background; the window gets the answer, or one with JestBlad and Blad set when the
        /// server could not be asked.
        /// </summary>
        public void SprawdzDostepnaWersje()
        {
            Task.Run(() =>
            {
                var info = PobierzInformacjeOWersji();
                okno.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<AktualizacjaInfo>(okno.OnCheckForUpdateFinished), info);
            });
        }

        private AktualizacjaInfo PobierzInformacjeOWersji()
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    var dokument = XDocument.Parse(webClient.DownloadString(new Uri(adresInformacjiOWersji)));
                    Func<string, string> pole = nazwa => dokument.Root.Elements().Where(e => e.Name.LocalName == nazwa).Select(e => e.Value.Trim()).FirstOrDefault();
                    var wersjaBazy = pole("NumerWersjiBazyDanych");

                    return new AktualizacjaInfo
                    {
                        NumerWersji = Version.Parse(pole("NumerWersji")),
                        Sciezka = pole("Sciezka"),
                        WersjaBazyDanychInfo = string.IsNullOrEmpty(wersjaBazy) ? null : new WersjaBazyDanychInfo { NumerWersjiBazyDanych = Version.Parse(wersjaBazy) }
                    };
                }
            }
            catch (Exception ex)
            {
                return new AktualizacjaInfo { JestBlad = true, Blad = "Nie udało się sprawdzić dostępnej wersji programu: " + ex.Message };
            }
        }

        /// <summary>
        /// Downloads the installer of the version found into the temporary folder, reporting progress; the window is told
        /// where it lies, or that the download failed.
        /// </summary>
        public void PobieranieAktualizacji(AktualizacjaInfo info, Action<DownloadInfo> postep)
        {
            Task.Run(async () =>
            {
                var wynik = new InstallerInfo { Error = true };
                try
                {
                    var adres = new Uri(new Uri(adresAplikacji), info.Sciezka);
                    var sciezka = Path.Combine(Path.GetTempPath(), Path.GetFileName(adres.LocalPath));

                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadProgressChanged += (s, e) => okno.Dispatcher.BeginInvoke(DispatcherPriority.Normal, postep, new DownloadInfo { DownloadedData = e.BytesReceived, DataToDownload = e.TotalBytesToReceive });
                        await webClient.DownloadFileTaskAsync(adres, sciezka);
                    }

                    wynik = new InstallerInfo { Sciezka = sciezka };
                }
                catch (Exception)
                {
                    // The window offers the download page instead.
                }

                okno.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<InstallerInfo>(((IAktualizacjaCheckAndDownloadWindow)okno).OnDownloadInstallerFinished), wynik);
            });
        }
    }
}
