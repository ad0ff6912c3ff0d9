/*
 * Provides question texts as static properties plus a CzyUsunac builder, each resolving numeric
 * ids through hAK8gy5oSi either directly or via Tekst. CzyUsunac shares its opening id 12952 with
 * Faktury and PKPiR, and its closing id 13114 with every CzyUsunac in this namespace. There are
 * two Polacz overloads, taking two or three objects, and both cast to string before string.Concat.
 */
namespace BraneTor.Teksty.Pytania
{
    using System;
    using System.Runtime.CompilerServices;

    public abstract class Kontrahent
    {
        internal static Kontrahent _instance;

        /// <summary>
        /// The text is fetched anew on each read, as with the other properties.
        /// </summary>
        public static string CzyZapisacZmiany
        {
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16862);
            }
        }

        public static string CzyUsunac(int ile)
        {
            string result = default;
            // Both branches fetch the opening 12952 and differ only in the second piece: 16928 for
            // more than one item, 16972 otherwise. The default null start value is always
            // overwritten before use.
            if (ile > 1)
            {
                result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(12952);
                result = (string)Polacz(result, Tekst(16928));

            }
            else
            {
                result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(12952);
                result = (string)Polacz(result, Tekst(16972));
            }

            result = (string)Polacz(result, Tekst(13114));
            return result;
        }

        /// <summary>
        /// A two-line text: id 17014, then a newline, then id 17306.
        /// </summary>
        public static string CzyImportowacBazeKontrahentow => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17014), Environment.NewLine, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17306));


        public static string CzyZaktualizowacDaneNaPodstawiePesel => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17386);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Kontrahent Instancja() => _instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi, object trzeci) => string.Concat((string)pierwszy, (string)drugi, (string)trzeci);
    }
}
