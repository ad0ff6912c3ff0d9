/*
 * CzyUsunac builds a question from the opening 16630 (shared with Kontakt), a count-dependent
 * piece and the closing 13114. The properties fetch fixed ids on each read, and
 * CzyPotwierdzicZmiany returns the same id 16774 as Kontakt's property of that name.
 */
namespace BraneTor.Teksty.Pytania
{
    using System;
    using System.Runtime.CompilerServices;

    public abstract class KontrahentRelacja
    {
        internal static KontrahentRelacja _instance;

        public static string CzyUsunac(int ile)
        {
            string result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16630);
            // Counts above 1 add 17554; a count of 1, 0 or a negative adds 17596.
            if (ile > 1)
            {
                result = (string)Polacz(result, Tekst(17554));
            }
            else
            {
                result += (string)Tekst(17596);
            }

            result = (string)Polacz(result, Tekst(13114));
            return result;
        }

        public static string CzyPotwierdzicZmiany => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16774);

        /// <summary>
        /// Two lines, 17638 then 17730, joined by Environment.NewLine, whose value depends on the
        /// platform.
        /// </summary>
        public static string CzyWyczyscicWybranegoKontrahenta => string.Concat(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17638), Environment.NewLine, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(17730));

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static KontrahentRelacja Instancja() => _instance;

        /// <summary>
        /// Returns Environment.NewLine typed as object, matching the object parameters of Polacz.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NowaLinia() => Environment.NewLine;
    }
}
