/*
 * Exposes error messages for printing problems as static read-only properties. Each getter fetches
 * a localized text by numeric id from DrukTekstyLanguageHelper on every read, and the class holds
 * no state of its own. The class is abstract and has only static members, so callers read the
 * properties directly without an instance.
 */
using System;
namespace DrukProject.Teksty.Bledy
{
    /// <summary>
    /// Zawiera informacje dotyczące tekstów widocznych w sytuacjach problemowych z drukiem
    /// </summary>
    public abstract class Druk
    {
        public static string BladPoleNieprawidlowaWpisanaWartosc
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6304);}
        }

        public static string BladWpisanaWartoscMusiBycUjemna
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6478);}
        }

        public static string BladWpisanaWartoscMusiBycUjemnaICalkowita
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6632);}
        }

        public static string BladRealizacjaObliczen
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6820);}        
        }

        public static string BladTworzenieObiektuObliczen
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6918); }
        }

        public static string ErrorObliczeniaObjectDoesntImplementInterface
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(7014); }
        }


        /// <summary>
        /// From here on the texts come from the question lookup, GetPytanieText, rather than the
        /// validation lookup used above, so these ids must exist in that set.
        /// </summary>
        public static string ErrorMissingDataImportFormula
        {
            get { return DrukTekstyLanguageHelper.GetPytanieText(7146); }
        }

        public static string ErrorMissingCalculationsAssembly
        {
            get { return DrukTekstyLanguageHelper.GetPytanieText(7230); }
        }

        public static string BladDrukWymaganaNowszaWersjaAplikacji
        {
            get {
                // Two texts are joined by the platform line break, which gives a two-line message.
                return DrukTekstyLanguageHelper.GetPytanieText(7346)
                    + Environment.NewLine
                    + DrukTekstyLanguageHelper.GetPytanieText(7428);
            }        
        }

    }
}
