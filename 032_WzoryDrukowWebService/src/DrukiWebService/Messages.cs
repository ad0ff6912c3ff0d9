namespace WzoryDrukowWebService.DrukiWebService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiOstatnieZmiany", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiOstatnieZmianyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int limit;
        
        public DrukiOstatnieZmianyRequest() {
        }
        
        public DrukiOstatnieZmianyRequest(int limit) {
            this.limit = limit;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiOstatnieZmianyResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiOstatnieZmianyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatOstatnieZmianyDruki ostatnieZmiany;
        
        public DrukiOstatnieZmianyResponse() {
        }
        
        public DrukiOstatnieZmianyResponse(KomunikatOstatnieZmianyDruki ostatnieZmiany) {
            this.ostatnieZmiany = ostatnieZmiany;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajpopularniejsze", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajpopularniejszeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int limit;
        
        public DrukiNajpopularniejszeRequest() {
        }
        
        public DrukiNajpopularniejszeRequest(int limit) {
            this.limit = limit;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajpopularniejszeResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajpopularniejszeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatNajpopularniejszeDruki ostatnieZmiany;
        
        public DrukiNajpopularniejszeResponse() {
        }
        
        public DrukiNajpopularniejszeResponse(KomunikatNajpopularniejszeDruki ostatnieZmiany) {
            this.ostatnieZmiany = ostatnieZmiany;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukNajnowszaWersjaCzasowa", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukNajnowszaWersjaCzasowaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int id;
        
        public DrukNajnowszaWersjaCzasowaRequest() {
        }
        
        public DrukNajnowszaWersjaCzasowaRequest(int id) {
            this.id = id;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukNajnowszaWersjaCzasowaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukNajnowszaWersjaCzasowaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukPaczkaInfo nowszaWersja;
        
        public DrukNajnowszaWersjaCzasowaResponse() {
        }
        
        public DrukNajnowszaWersjaCzasowaResponse(DrukPaczkaInfo nowszaWersja) {
            this.nowszaWersja = nowszaWersja;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukNajnowszaWersjaPliku", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukNajnowszaWersjaPlikuRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public IdDrukIdWersja idDrukIdWersja;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public bool JestemZalacznikiem;
        
        public DrukNajnowszaWersjaPlikuRequest() {
        }
        
        public DrukNajnowszaWersjaPlikuRequest(IdDrukIdWersja idDrukIdWersja, bool JestemZalacznikiem) {
            this.idDrukIdWersja = idDrukIdWersja;
            this.JestemZalacznikiem = JestemZalacznikiem;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukNajnowszaWersjaPlikuResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukNajnowszaWersjaPlikuResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukPaczkaInfo nowszaWersja;
        
        public DrukNajnowszaWersjaPlikuResponse() {
        }
        
        public DrukNajnowszaWersjaPlikuResponse(DrukPaczkaInfo nowszaWersja) {
            this.nowszaWersja = nowszaWersja;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajnowszaWersjaCzasowa", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajnowszaWersjaCzasowaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int[] idDrukow;
        
        public DrukiNajnowszaWersjaCzasowaRequest() {
        }
        
        public DrukiNajnowszaWersjaCzasowaRequest(int[] idDrukow) {
            this.idDrukow = idDrukow;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajnowszaWersjaCzasowaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajnowszaWersjaCzasowaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukiPaczkaInfo nowszeWersje;
        
        public DrukiNajnowszaWersjaCzasowaResponse() {
        }
        
        public DrukiNajnowszaWersjaCzasowaResponse(DrukiPaczkaInfo nowszeWersje) {
            this.nowszeWersje = nowszeWersje;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajnowszaWersjaPliku", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajnowszaWersjaPlikuRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public IdDrukIdWersja[] idDrukiIdWersje;
        
        public DrukiNajnowszaWersjaPlikuRequest() {
        }
        
        public DrukiNajnowszaWersjaPlikuRequest(IdDrukIdWersja[] idDrukiIdWersje) {
            this.idDrukiIdWersje = idDrukiIdWersje;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DrukiNajnowszaWersjaPlikuResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DrukiNajnowszaWersjaPlikuResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukiPaczkaInfo nowszeWersje;
        
        public DrukiNajnowszaWersjaPlikuResponse() {
        }
        
        public DrukiNajnowszaWersjaPlikuResponse(DrukiPaczkaInfo nowszeWersje) {
            this.nowszeWersje = nowszeWersje;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzUpoInfo", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzUpoInfoRequest {
        
        public PobierzUpoInfoRequest() {
        }
        
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzUpoInfoResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzUpoInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukPaczkaInfo upoInfo;
        
        public PobierzUpoInfoResponse() {
        }
        
        public PobierzUpoInfoResponse(DrukPaczkaInfo upoInfo) {
            this.upoInfo = upoInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzDrukInfo", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzDrukInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public PobierzDrukInput PobierzDrukInput;
        
        public PobierzDrukInfoRequest() {
        }
        
        public PobierzDrukInfoRequest(PobierzDrukInput PobierzDrukInput) {
            this.PobierzDrukInput = PobierzDrukInput;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzDrukInfoResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzDrukInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DrukPaczkaInfo drukiInfo;
        
        public PobierzDrukInfoResponse() {
        }
        
        public PobierzDrukInfoResponse(DrukPaczkaInfo drukiInfo) {
            this.drukiInfo = drukiInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListaDzialowGlownych", WrapperNamespace="urn:s", IsWrapped=true)]
    public class ListaDzialowGlownychRequest {
        
        public ListaDzialowGlownychRequest() {
        }
        
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListaDzialowGlownychResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class ListaDzialowGlownychResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatListaDzialowGlownych listaDzialow;
        
        public ListaDzialowGlownychResponse() {
        }
        
        public ListaDzialowGlownychResponse(KomunikatListaDzialowGlownych listaDzialow) {
            this.listaDzialow = listaDzialow;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PropozycjaDrukuZglos", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PropozycjaDrukuZglosRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public PropozycjaDrukuInfo propozycjaDrukuInfo;
        
        public PropozycjaDrukuZglosRequest() {
        }
        
        public PropozycjaDrukuZglosRequest(PropozycjaDrukuInfo propozycjaDrukuInfo) {
            this.propozycjaDrukuInfo = propozycjaDrukuInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PropozycjaDrukuZglosResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PropozycjaDrukuZglosResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public PropozycjaDrukuKomunikat propozycjaDrukuKomunikat;
        
        public PropozycjaDrukuZglosResponse() {
        }
        
        public PropozycjaDrukuZglosResponse(PropozycjaDrukuKomunikat propozycjaDrukuKomunikat) {
            this.propozycjaDrukuKomunikat = propozycjaDrukuKomunikat;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UwagaDoDrukuZglos", WrapperNamespace="urn:s", IsWrapped=true)]
    public class UwagaDoDrukuZglosRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public UwagaDoDrukuInfo uwagaDoDrukuInfo;
        
        public UwagaDoDrukuZglosRequest() {
        }
        
        public UwagaDoDrukuZglosRequest(UwagaDoDrukuInfo uwagaDoDrukuInfo) {
            this.uwagaDoDrukuInfo = uwagaDoDrukuInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UwagaDoDrukuZglosResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class UwagaDoDrukuZglosResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public UwagaDoDrukuKomunikat uwagaDoDrukuKomunikat;
        
        public UwagaDoDrukuZglosResponse() {
        }
        
        public UwagaDoDrukuZglosResponse(UwagaDoDrukuKomunikat uwagaDoDrukuKomunikat) {
            this.uwagaDoDrukuKomunikat = uwagaDoDrukuKomunikat;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzPrzykladyWypelnien", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzPrzykladyWypelnienRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public IdDrukIdWersja IdDrukIdWersja;
        
        public PobierzPrzykladyWypelnienRequest() {
        }
        
        public PobierzPrzykladyWypelnienRequest(IdDrukIdWersja IdDrukIdWersja) {
            this.IdDrukIdWersja = IdDrukIdWersja;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzPrzykladyWypelnienResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzPrzykladyWypelnienResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public PrzykladyWypelnien PrzykladyWypelnien;
        
        public PobierzPrzykladyWypelnienResponse() {
        }
        
        public PobierzPrzykladyWypelnienResponse(PrzykladyWypelnien PrzykladyWypelnien) {
            this.PrzykladyWypelnien = PrzykladyWypelnien;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DaneAutoryzujaceInfo", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DaneAutoryzujaceInfoRequest {
        
        public DaneAutoryzujaceInfoRequest() {
        }
        
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DaneAutoryzujaceInfoResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DaneAutoryzujaceInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DaneAutoryzujaceInfo DaneAutoryzujaceInfo;
        
        public DaneAutoryzujaceInfoResponse() {
        }
        
        public DaneAutoryzujaceInfoResponse(DaneAutoryzujaceInfo DaneAutoryzujaceInfo) {
            this.DaneAutoryzujaceInfo = DaneAutoryzujaceInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzFilmyInstruktazowe", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzFilmyInstruktazoweRequest {
        
        public PobierzFilmyInstruktazoweRequest() {
        }
        
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzFilmyInstruktazoweResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzFilmyInstruktazoweResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public ListaFilmowResponse ListaFilmow;
        
        public PobierzFilmyInstruktazoweResponse() {
        }
        
        public PobierzFilmyInstruktazoweResponse(ListaFilmowResponse ListaFilmow) {
            this.ListaFilmow = ListaFilmow;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRemoteServiceCredentials", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetRemoteServiceCredentialsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public RemoteServiceAuthIds RemoteServiceAuthIds;
        
        public GetRemoteServiceCredentialsRequest() {
        }
        
        public GetRemoteServiceCredentialsRequest(RemoteServiceAuthIds RemoteServiceAuthIds) {
            this.RemoteServiceAuthIds = RemoteServiceAuthIds;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRemoteServiceCredentialsResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetRemoteServiceCredentialsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public RemoteService RemoteService;
        
        public GetRemoteServiceCredentialsResponse() {
        }
        
        public GetRemoteServiceCredentialsResponse(RemoteService RemoteService) {
            this.RemoteService = RemoteService;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangelog", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetChangelogRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string AppVersion;
        
        public GetChangelogRequest() {
        }
        
        public GetChangelogRequest(string AppVersion) {
            this.AppVersion = AppVersion;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangelogResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetChangelogResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public ChangelogHtml Changelog;
        
        public GetChangelogResponse() {
        }
        
        public GetChangelogResponse(ChangelogHtml Changelog) {
            this.Changelog = Changelog;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeODruku", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeODrukuRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public IdDrukIdWersja IdDrukIdWersja;
        
        public PobierzInformacjeODrukuRequest() {
        }
        
        public PobierzInformacjeODrukuRequest(IdDrukIdWersja IdDrukIdWersja) {
            this.IdDrukIdWersja = IdDrukIdWersja;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeODrukuResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeODrukuResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public InformacjeODruku InformacjeODruku;
        
        public PobierzInformacjeODrukuResponse() {
        }
        
        public PobierzInformacjeODrukuResponse(InformacjeODruku InformacjeODruku) {
            this.InformacjeODruku = InformacjeODruku;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzDaneDruku", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzDaneDrukuRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public IdDrukIdWersja IdDrukIdWersja;
        
        public PobierzDaneDrukuRequest() {
        }
        
        public PobierzDaneDrukuRequest(IdDrukIdWersja IdDrukIdWersja) {
            this.IdDrukIdWersja = IdDrukIdWersja;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzDaneDrukuResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzDaneDrukuResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DaneDruku DaneDruku;
        
        public PobierzDaneDrukuResponse() {
        }
        
        public PobierzDaneDrukuResponse(DaneDruku DaneDruku) {
            this.DaneDruku = DaneDruku;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeODokumentachIFakturach", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeODokumentachIFakturachRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int rodzajDruku;
        
        public PobierzInformacjeODokumentachIFakturachRequest() {
        }
        
        public PobierzInformacjeODokumentachIFakturachRequest(int rodzajDruku) {
            this.rodzajDruku = rodzajDruku;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeODokumentachIFakturachResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeODokumentachIFakturachResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public InformacjaODokumencie[] InformacjeODokumencie;
        
        public PobierzInformacjeODokumentachIFakturachResponse() {
        }
        
        public PobierzInformacjeODokumentachIFakturachResponse(InformacjaODokumencie[] InformacjeODokumencie) {
            this.InformacjeODokumencie = InformacjeODokumencie;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeONajnowszejWersjiDokumentu", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeONajnowszejWersjiDokumentuRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int rodzajDruku;
        
        public PobierzInformacjeONajnowszejWersjiDokumentuRequest() {
        }
        
        public PobierzInformacjeONajnowszejWersjiDokumentuRequest(int rodzajDruku) {
            this.rodzajDruku = rodzajDruku;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PobierzInformacjeONajnowszejWersjiDokumentuResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PobierzInformacjeONajnowszejWersjiDokumentuResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public InformacjaODokumencie InformacjeODokumencie;
        
        public PobierzInformacjeONajnowszejWersjiDokumentuResponse() {
        }
        
        public PobierzInformacjeONajnowszejWersjiDokumentuResponse(InformacjaODokumencie InformacjeODokumencie) {
            this.InformacjeODokumencie = InformacjeODokumencie;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFinancialStatementFileInformation", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetFinancialStatementFileInformationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public FinancialStatementFileInformationInParams financialStatementFileInformationInParams;
        
        public GetFinancialStatementFileInformationRequest() {
        }
        
        public GetFinancialStatementFileInformationRequest(FinancialStatementFileInformationInParams financialStatementFileInformationInParams) {
            this.financialStatementFileInformationInParams = financialStatementFileInformationInParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFinancialStatementFileInformationResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetFinancialStatementFileInformationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public FinancialStatementFileInformationOutParams financialStatementFileInformationOutParams;
        
        public GetFinancialStatementFileInformationResponse() {
        }
        
        public GetFinancialStatementFileInformationResponse(FinancialStatementFileInformationOutParams financialStatementFileInformationOutParams) {
            this.financialStatementFileInformationOutParams = financialStatementFileInformationOutParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelatedFormInformationResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetRelatedFormInformationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public GetRelatedFormInformationOutParams getRelatedFormInformationOutParams;
        
        public GetRelatedFormInformationResponse() {
        }
        
        public GetRelatedFormInformationResponse(GetRelatedFormInformationOutParams getRelatedFormInformationOutParams) {
            this.getRelatedFormInformationOutParams = getRelatedFormInformationOutParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJpkFileInformation", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetJpkFileInformationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public JpkFileInformationInParams JpkFileInformationInParams;
        
        public GetJpkFileInformationRequest() {
        }
        
        public GetJpkFileInformationRequest(JpkFileInformationInParams JpkFileInformationInParams) {
            this.JpkFileInformationInParams = JpkFileInformationInParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetJpkFileInformationResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetJpkFileInformationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public JpkFileInformationOutParams JpkFileInformationOutParams;
        
        public GetJpkFileInformationResponse() {
        }
        
        public GetJpkFileInformationResponse(JpkFileInformationOutParams JpkFileInformationOutParams) {
            this.JpkFileInformationOutParams = JpkFileInformationOutParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AllowToUseXmlDsigFilter2ForKrs", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AllowToUseXmlDsigFilter2ForKrsRequest {
        
        public AllowToUseXmlDsigFilter2ForKrsRequest() {
        }
        
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AllowToUseXmlDsigFilter2ForKrsResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AllowToUseXmlDsigFilter2ForKrsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool AllowToUseXmlDsigFilter2ForKrs;
        
        public AllowToUseXmlDsigFilter2ForKrsResponse() {
        }
        
        public AllowToUseXmlDsigFilter2ForKrsResponse(bool AllowToUseXmlDsigFilter2ForKrs) {
            this.AllowToUseXmlDsigFilter2ForKrs = AllowToUseXmlDsigFilter2ForKrs;
        }
    }
}
