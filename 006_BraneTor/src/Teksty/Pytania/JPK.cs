/*
 * CzyUsunac builds a question from up to four fetched texts: the opening 13432, a piece chosen by
 * count, a piece chosen by the JPKKind value, and the closing text 13114. That closing text is
 * shared with the other CzyUsunac methods in this namespace.
 */
namespace BraneTor.Teksty.Pytania
{
    using BraneTor.Enums;
    using System.Runtime.CompilerServices;

    public abstract class JPK
    {
        private static JPK _instance;

        public static string CzyUsunac(int ile, JPKKind jpkKind)
        {
            string result = (string)Tekst(13432);
            // Counts above 1 add 13510; any other count, including 0 or a negative, adds 13538.
            if (ile > 1)
            {
                result = (string)Polacz(result, Tekst(13510));
            }
            else
            {
                result += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13538);
            }

            // Only JPK_FA, JPK_PKPiR and JPK_EWP add a piece (13566, 13584 and 13608). Any other
            // value skips this step, so CzyUsunac(2, that value) gives 13432 + 13510 + 13114.
            if (jpkKind == JPKKind.JPK_FA)
            {
                result += (string)Tekst(13566);
            }
            else if (jpkKind == JPKKind.JPK_PKPiR)
            {
                result += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13584);
            }
            else if(jpkKind == JPKKind.JPK_EWP)
            {
                result = (string)Polacz(result, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13608));
            }

            result = (string)Polacz(result, Tekst(13114));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Tekst(int id) => Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Polacz(object pierwszy, object drugi) => string.Concat((string)pierwszy, (string)drugi);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() => _instance == null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static JPK Instancja() => _instance;
    }
}
