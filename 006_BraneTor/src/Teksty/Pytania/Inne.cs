/*
 * Exposes static question strings, and each read-only property rebuilds its text on every access.
 * Most fetch one or two texts by numeric id, either directly through hAK8gy5oSi or through the
 * Tekst wrapper, which returns that same call's result typed as object. A few are literal Polish
 * strings. Several multi-line prompts put a specific first line, then Environment.NewLine, then
 * the shared text 13878 as the second line, the same pairing that OstatniaPrzegladarka.Pytanie
 * uses.
 */
namespace BraneTor.Teksty.Pytania
{
    using System;
    using System.Runtime.CompilerServices;
    public abstract class Inne
    {
        private static Inne _instance;

        public static string PytanieDrukCzyZapisacZmianyPrzedZamknieciemAplikacji => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13934);

        public static string PytanieDrukCzyZapisacZmianyPrzedZamknieciemDruku => (string)Tekst(14106);

        public static string PytanieDrukCzyZapisacZmianyPrzedOtwarciemDruku => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(14270);

        public static string PytanieDrukCzyZapisacZmianyPrzedImportemFaktury => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(14454);

        public static string PytanieDrukCzyZapisacZmianyPrzedImportemPKPiR => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(14636);

        public static string PytanieDrukCzyZapisacZmianyPrzedImportemEWP => (string)Tekst(14814);

        public static string PytanieDrukCzyZapisacZmianyPrzedWygenerowaniemJPKFA => (string)Tekst(14988);

        public static string PytanieDrukCzyZapisacZmianyPrzedWygenerowaniemJPK_PKPiR => (string)Tekst(15198);

        /// <summary>
        /// This mixes string and object with +, so C# uses string.Concat(object, object) rather
        /// than a cast, and a null from Tekst adds nothing.
        /// </summary>
        public static string PytanieElementNaNastepnejStronie => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(15414) + Environment.NewLine + Tekst(15508);

        /// <summary>
        /// Unlike its neighbours this text is a literal, so changing it needs no id lookup.
        /// </summary>
        public static string PytanieDrukCzyZapisacZmianyPrzedEksportem => "Czy zapisać zmiany przed eksportem?";
        /// <summary>
        /// Because Tekst returns object, the object overload of string.Concat is chosen, and the
        /// result is still a string.
        /// </summary>
        public static string PytanieDrukCzyZapisacZmianyPrzedDrukowaniem => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(15596), Environment.NewLine, Tekst(13878));

        public static string PytanieDrukCzyZapisacZmianyPrzedZwolnieniemLicencji => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(15712), Environment.NewLine, Tekst(13878));

        public static string PytanieDrukCzyZapisacZmianyPrzedAktywacjaLicencji => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(15846), Environment.NewLine, Tekst(13878));

        public static string PytanieDrukCzyZapisacZmianyPrzedPrzedluzeniemLicencji => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16002);

        public static string PytanieDrukCzyZapisacZmianyPrzedWysyłkaDoEDokumentow => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16218), Environment.NewLine, Tekst(13878));
        /// <summary>
        /// Both pieces go through Tekst, and the second line is the shared text 13878.
        /// </summary>
        public static string PytanieDrukCzyZapisacZmianyPrzedWysyłkaDoEDokumentowSprawozdanie => string.Concat(Tekst(16416), Environment.NewLine, Tekst(13878));
        public static string PytanieCzyPrzejscDoEDokumentow => "Sprawozdanie zostało już przekazane do e-Dokumentów. Czy przejść do przekazanego dokumentu? (Nie: przekaż sprawozdanie ponownie)";

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Inne Instancja() => _instance;

        /// <summary>
        /// Returns Environment.NewLine typed as object, so it fits the object parameters of Polacz.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NowaLinia() => Environment.NewLine;

        /// <summary>
        /// Each argument is cast to string before Concat, so a non-string object throws
        /// InvalidCastException and a null adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi, object trzeci) => string.Concat((string)pierwszy, (string)drugi, (string)trzeci);
    }
}
