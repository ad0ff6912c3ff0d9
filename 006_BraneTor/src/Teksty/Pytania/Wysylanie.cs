/*
 * Holds three question texts as static properties: one built from ids 17820 and 13878 around a
 * newline, and two given as literal Polish strings. Tekst and NowaLinia return values typed as
 * object for callers that combine pieces.
 */
namespace BraneTor.Teksty.Pytania
{
    using System;
    using System.Runtime.CompilerServices;
    public abstract class Wysylanie
    {
        private static Wysylanie _instance;
        /// <summary>
        /// The second line reuses the shared id 13878, as several prompts in Inne and
        /// OstatniaPrzegladarka.Pytanie do.
        /// </summary>
        public static string PytanieDrukCzyZapisacZmianyPrzedWysylaniem => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17820) + Environment.NewLine + Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13878);

        /// <summary>
        /// A literal text, returned unchanged with no id lookup.
        /// </summary>
        public static string PytanieCzyWydrukowacZamiastWyslac => "Czy wydrukować dokumenty do złożenia w formie papierowej zamiast wysłać je elektronicznie?";

        public static string PytanieFormularzeBezWysylkiElektronicznej => "Tych formularzy pakietu nie można wysłać elektronicznie. Czy wysłać pozostałe?";

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NowaLinia() => Environment.NewLine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Wysylanie Instancja() => _instance;
    }
}
