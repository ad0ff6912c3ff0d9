/*
 * CzyUsunac joins the text 16630, a count-dependent piece and the closing text 13114.
 * CzyPotwierdzicZmiany returns text 16774, the same id that KontrahentRelacja.CzyPotwierdzicZmiany
 * uses.
 */
namespace BraneTor.Teksty.Pytania
{
    using System.Runtime.CompilerServices;
    public abstract class Kontakt
    {
        private static Kontakt _instance;

        public static string CzyUsunac(int ilosc)
        {
            string result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16630);

            // More than one item gives 16688, otherwise 16732, so CzyUsunac(1) returns 16630 +
            // 16732 + 13114.
            if (ilosc > 1)
            {
                result = (string)Polacz(result, Tekst(16688));
            }
            else
            {
                result += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16732);
            }

            // The closing text is fetched directly rather than through Tekst, which yields the
            // same text.
            result = (string)Polacz(result, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13114));
            return result;
        }

        public static string CzyPotwierdzicZmiany => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(16774);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Kontakt Instancja() => _instance;
    }
}
