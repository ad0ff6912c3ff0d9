// Temporary, not a part of the program: the main window OknoGlowneAplikacja is not in the build yet (issue 18),
// so this declares the class with the member that the activation, licence-information and settings windows call,
// as its piece declares it (.16 ZakonczDzialanieAplikacji), so that those windows compile. It is not run here.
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
    }
}
