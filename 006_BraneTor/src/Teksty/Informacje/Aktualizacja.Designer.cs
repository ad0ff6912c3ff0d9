namespace BraneTor.Teksty.Informacje {
    using System;
    
    
    public abstract class Aktualizacja {
        
        internal static Aktualizacja instancja;
        
        public static string InformacjaTrwaPobieranieAktualizacji {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(22096);
            }
        }
        
        public static string InformacjaAktualizacjaMaszNajnowszaWersje {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(Polacz(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(22162), NowaLinia(), PobierzTekst(22234))));
            }
        }
        
        public static string InformacjaAktualizacjaJestNowaWersja {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(22300)));
            }
        }
        
        public static string InformacjaAktualizacjaZakonczonePobieranie {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(22376);
            }
        }
        
        public static string InformacjaAktualizacjaTrwaSprawdzanieDostepnychAktualizacji {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(22618)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NowaLinia() {
            return System.Environment.NewLine;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Polacz(object e, object i, object o) {
            return string.Concat(((string)(e)), ((string)(i)), ((string)(o)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() {
            return instancja == null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Aktualizacja PobierzInstancje() {
            return instancja;
        }
    }
}
