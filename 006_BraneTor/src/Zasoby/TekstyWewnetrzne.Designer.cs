namespace BraneTor.Zasoby {
    internal abstract class TekstyWewnetrzne {
        
        internal static BraneTor.Zasoby.TekstyWewnetrzne instancja;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string PierwszyTekst() {
            return ((string)(PobierzTekst(21852)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string DrugiTekst() {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(21920);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string SformatowanyTekst(string e) {
            return ((string)(Formatuj(PobierzTekst(22016), e)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Formatuj(object e, object i) {
            return string.Format(((string)(e)), i);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() {
            return instancja == null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static BraneTor.Zasoby.TekstyWewnetrzne PobierzInstancje() {
            return instancja;
        }
    }
}
