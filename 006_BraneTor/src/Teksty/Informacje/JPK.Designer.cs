namespace BraneTor.Teksty.Informacje {
    public abstract class JPK {
        
        internal static JPK instancja;
        
        public static string DateFromEmptyJPK {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(19072);
            }
        }
        
        public static string DateToEmptyJPK {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(19134);
            }
        }
        
        public static string DateFromHigherThenEndJPK {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(19190)));
            }
        }
        
        public static string DateEndHigherThenCurrentJPK {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(19312);
            }
        }
        
        public static string DateConsistTwoYears20202021 {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(19424);
            }
        }
        
        public static string BrakWynikowFiltrowania {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(19936)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DateFromEmpty(BraneTor.Enums.JPKKind jpkKind) {
            string tekst = ((string)(PobierzTekst(20074)));
            tekst += OpisRodzaju(jpkKind);
            return string.Concat(tekst, ((string)(PobierzTekst(20134))));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DateToEmpty(BraneTor.Enums.JPKKind jpkKind) {
            string tekst = ((string)(PobierzTekst(20140)));
            tekst = ((string)(Polacz(tekst, OpisRodzaju(jpkKind))));
            return ((string)(Polacz(tekst, PobierzTekst(20134))));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DateEmpty(BraneTor.Enums.JPKKind jpkKind) {
            string tekst = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20194);
            tekst += OpisRodzaju(jpkKind);
            return (tekst + Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20134));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string OpisRodzaju(BraneTor.Enums.JPKKind rodzaj) {
            string opis = string.Empty;
            switch (rodzaj) {
            case BraneTor.Enums.JPKKind.FA:
                opis += ((string)(PobierzTekst(20232)));
                break;
            case BraneTor.Enums.JPKKind.JPK_FA:
                opis += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20276);
                break;
            case BraneTor.Enums.JPKKind.PKPiR:
                opis += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20318);
                break;
            case BraneTor.Enums.JPKKind.JPK_PKPiR:
                opis = ((string)(Polacz(opis, PobierzTekst(20334))));
                break;
            case BraneTor.Enums.JPKKind.EWP:
                opis += Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20382);
                break;
            case BraneTor.Enums.JPKKind.JPK_EWP:
                opis += ((string)(PobierzTekst(20394)));
                break;
            }
            return opis;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() {
            return instancja == null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static JPK PobierzInstancje() {
            return instancja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Polacz(object e, object i) {
            return string.Concat(((string)(e)), ((string)(i)));
        }
    }
    
    public static class JPKEWP {
        
        public static string DocumentsNotFound {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20438);
            }
        }
        
        public static string InformationAboutNeedToGenerateDocumentBeforeSending {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20568);
            }
        }
    }
    
    public static class JPKFA {
        
        public static string DocumentsNotFound {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20724);
            }
        }
        
        public static string BrakJPKFA {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(20838)));
            }
        }
        
        public static string DateFromHigherThenCurrent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(20904)));
            }
        }
        
        public static string InformationAboutNeedToGenerateDocumentBeforeSending {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(21000);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
    }
    
    public static class JPKPKPiR {
        
        public static string DocumentsNotFound {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(21154)));
            }
        }
        
        public static string InformationAboutNeedToGenerateDocumentBeforeSending {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(21288);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
    }
    
    public abstract class PKPiR {
        
        internal static PKPiR instancja;
        
        public static string BrakWynikowFiltrowania {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(21448)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string BrakWynikowWyszukiwania(string fraza) {
            return string.Format(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(18346), fraza);
        }
        
        public static string CantDeleteDocument {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(PobierzTekst(21600)));
            }
        }
        
        public static string BrakPKPiR {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(21772);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PobierzTekst(int e) {
            return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BrakInstancji() {
            return instancja == null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PKPiR PobierzInstancje() {
            return instancja;
        }
    }
}
