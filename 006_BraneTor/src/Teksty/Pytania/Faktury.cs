/*
 * Supplies question texts fetched by numeric id through hAK8gy5oSi. CzyUsunac assembles one from
 * three pieces, the middle one chosen by a count. CzyDodacFaktureJuzIstniejaca fetches one fixed
 * text again on every read.
 */
namespace BraneTor.Teksty.Pytania
{
    using System.Runtime.CompilerServices;

    public abstract class Faktury
    {
        private static Faktury _instance;

        public static string CzyUsunac(int ile)
        {
            string result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(12952);
            // Only counts above 1 take id 13120; 1, 0 and negative counts all take 13162. For
            // example, CzyUsunac(3) yields 12952 + 13120 + 13114 and CzyUsunac(1) yields 12952 +
            // 13162 + 13114. The += branch and the Polacz branch both append, so either form gives
            // the same concatenation.
            if (ile > 1)
            {
                result += (string)Tekst(13120);
            }
            else
            {
                result = (string)Polacz(result, Tekst(13162));
            }
            result = (string)Polacz(result, Tekst(13114));
            return result;
        }

        public static string CzyDodacFaktureJuzIstniejaca => (string)Tekst(13204);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Faktury Instancja() => _instance;
    }
}
