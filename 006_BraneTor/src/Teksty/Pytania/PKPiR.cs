/*
 * CzyUsunac returns the opening text 12952, then 13628 when the count is above 1 or 13686
 * otherwise, then the closing 13114. Each id is resolved through hAK8gy5oSi or the Tekst wrapper.
 */
namespace BraneTor.Teksty.Pytania
{
    using System.Runtime.CompilerServices;

    public abstract class PKPiR
    {
        internal static PKPiR _instance;
        public static string CzyUsunac(int ile)
        {
            string result = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(12952);
            // For example, CzyUsunac(5) gives 12952 + 13628 + 13114, while CzyUsunac(0) falls to
            // the else branch and gives 12952 + 13686 + 13114.
            if (ile > 1)
            {
                result += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13628);
            }
            else
            {
                result = (string)Polacz(result, Tekst(13686));
            }
            result += (string)Tekst(13114);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PKPiR Instancja() => _instance;
    }
}
