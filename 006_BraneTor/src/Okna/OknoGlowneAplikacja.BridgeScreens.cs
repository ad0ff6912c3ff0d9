// Temporary, not a part of the program: the main window OknoGlowneAplikacja is not in the build yet (issue 18),
// so this declares the class with the members that the activation, licence-information and settings windows call,
// as its piece declares it (.16 ZakonczDzialanieAplikacji), and those that the JPK windows and the forms downloader call
// (.xaml.cs DostawcaDrukow, .xaml.deobfuscated GetOpenedMainForm, .4 WyczyscDokument, .3 OpenPackage, which the
// downloader calls from outside, so internal), so that those windows compile. None of them is run here.
// Delete this file when the main window's pieces come into the build.
using System;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : System.Windows.Window
    {
        internal void ZakonczDzialanieAplikacji(bool removeLicense)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        internal DostawcaDrukowDruki.Entities.DostawcaDrukowDruki DostawcaDrukow
        {
            get { throw new NotSupportedException("OknoGlowneAplikacja"); }
            private set { throw new NotSupportedException("OknoGlowneAplikacja"); }
        }

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm()
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        internal void WyczyscDokument(bool nowyDokument, bool odwolanieIZmianaWersji = false, bool aktualizacjaAplikacji = false)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }

        internal void OpenPackage(BraneTor.Entities.PackageOpenParams e)
        {
            throw new NotSupportedException("OknoGlowneAplikacja");
        }
    }
}
