/*
 * Exposes the update-related error texts as static read-only properties, each rebuilt from
 * Messages entries on every read rather than stored.
 */
namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// Being abstract, it cannot be created directly, so its static properties are read through the
    /// type name.
    /// </summary>
    public abstract class Aktualizacja
    {
        public static string BladAktualizacjaSprawdzanieDostepnychAktualizacji { get { return Messages.bladPodczasSprawdzaniaDostepnychAktualizacji; } }
        /// <summary>
        /// Two Messages entries are joined by Environment.NewLine, giving a two-line text whose
        /// break follows the platform, for example \r\n on Windows.
        /// </summary>
        public static string BladAktualizacjaPobieranieAktualizacji { get { return Messages.bladPodczasPobieraniaAktualizacji + System.Environment.NewLine + Messages.wprowadzonoBladData; } }
        public static string BladAktualizacjaUruchamianieInstalatora { get { return Messages.bladPodczasUruchamianiaInstalatora; } }
        public static string BladAktualizacjaZapisAutoSprawdzanie { get { return Messages.bladPodczasZapisuAutoSprawdzaniaAktualizacji; } }
        public static string BladWymaganaWersjaKomercyjna { get { return Messages.wymaganaNowszaWersjaNordazo + System.Environment.NewLine + Messages.wykupNowaWersjeNordazo; } }
    }
}
