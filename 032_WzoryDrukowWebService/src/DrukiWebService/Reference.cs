namespace WzoryDrukowWebService.DrukiWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelatedFormInformation", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetRelatedFormInformationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int IdDrukParent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int IdDruk;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int IdWersja;
        
        public GetRelatedFormInformationRequest() {
        }
        
        public GetRelatedFormInformationRequest(int IdDrukParent, int IdDruk, int IdWersja) {
            this.IdDrukParent = IdDrukParent;
            this.IdDruk = IdDruk;
            this.IdWersja = IdWersja;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NordazoDrukiPortTypeClient : System.ServiceModel.ClientBase<NordazoDrukiPortType>, NordazoDrukiPortType {
        
        public NordazoDrukiPortTypeClient() {
        }
        
        public NordazoDrukiPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NordazoDrukiPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NordazoDrukiPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NordazoDrukiPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiOstatnieZmianyResponse NordazoDrukiPortType.DrukiOstatnieZmiany(DrukiOstatnieZmianyRequest request) {
            return base.Channel.DrukiOstatnieZmiany(request);
        }
        
        public KomunikatOstatnieZmianyDruki DrukiOstatnieZmiany(int limit) {
            DrukiOstatnieZmianyRequest inValue = new DrukiOstatnieZmianyRequest();
            inValue.limit = limit;
            DrukiOstatnieZmianyResponse retVal = ((NordazoDrukiPortType)(this)).DrukiOstatnieZmiany(inValue);
            return retVal.ostatnieZmiany;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajpopularniejszeResponse NordazoDrukiPortType.DrukiNajpopularniejsze(DrukiNajpopularniejszeRequest request) {
            return base.Channel.DrukiNajpopularniejsze(request);
        }
        
        public KomunikatNajpopularniejszeDruki DrukiNajpopularniejsze(int limit) {
            DrukiNajpopularniejszeRequest inValue = new DrukiNajpopularniejszeRequest();
            inValue.limit = limit;
            DrukiNajpopularniejszeResponse retVal = ((NordazoDrukiPortType)(this)).DrukiNajpopularniejsze(inValue);
            return retVal.ostatnieZmiany;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukNajnowszaWersjaCzasowaResponse NordazoDrukiPortType.DrukNajnowszaWersjaCzasowa(DrukNajnowszaWersjaCzasowaRequest request) {
            return base.Channel.DrukNajnowszaWersjaCzasowa(request);
        }
        
        public DrukPaczkaInfo DrukNajnowszaWersjaCzasowa(int id) {
            DrukNajnowszaWersjaCzasowaRequest inValue = new DrukNajnowszaWersjaCzasowaRequest();
            inValue.id = id;
            DrukNajnowszaWersjaCzasowaResponse retVal = ((NordazoDrukiPortType)(this)).DrukNajnowszaWersjaCzasowa(inValue);
            return retVal.nowszaWersja;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukNajnowszaWersjaPlikuResponse NordazoDrukiPortType.DrukNajnowszaWersjaPliku(DrukNajnowszaWersjaPlikuRequest request) {
            return base.Channel.DrukNajnowszaWersjaPliku(request);
        }
        
        public DrukPaczkaInfo DrukNajnowszaWersjaPliku(IdDrukIdWersja idDrukIdWersja, bool JestemZalacznikiem) {
            DrukNajnowszaWersjaPlikuRequest inValue = new DrukNajnowszaWersjaPlikuRequest();
            inValue.idDrukIdWersja = idDrukIdWersja;
            inValue.JestemZalacznikiem = JestemZalacznikiem;
            DrukNajnowszaWersjaPlikuResponse retVal = ((NordazoDrukiPortType)(this)).DrukNajnowszaWersjaPliku(inValue);
            return retVal.nowszaWersja;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajnowszaWersjaCzasowaResponse NordazoDrukiPortType.DrukiNajnowszaWersjaCzasowa(DrukiNajnowszaWersjaCzasowaRequest request) {
            return base.Channel.DrukiNajnowszaWersjaCzasowa(request);
        }
        
        public DrukiPaczkaInfo DrukiNajnowszaWersjaCzasowa(int[] idDrukow) {
            DrukiNajnowszaWersjaCzasowaRequest inValue = new DrukiNajnowszaWersjaCzasowaRequest();
            inValue.idDrukow = idDrukow;
            DrukiNajnowszaWersjaCzasowaResponse retVal = ((NordazoDrukiPortType)(this)).DrukiNajnowszaWersjaCzasowa(inValue);
            return retVal.nowszeWersje;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajnowszaWersjaPlikuResponse NordazoDrukiPortType.DrukiNajnowszaWersjaPliku(DrukiNajnowszaWersjaPlikuRequest request) {
            return base.Channel.DrukiNajnowszaWersjaPliku(request);
        }
        
        public DrukiPaczkaInfo DrukiNajnowszaWersjaPliku(IdDrukIdWersja[] idDrukiIdWersje) {
            DrukiNajnowszaWersjaPlikuRequest inValue = new DrukiNajnowszaWersjaPlikuRequest();
            inValue.idDrukiIdWersje = idDrukiIdWersje;
            DrukiNajnowszaWersjaPlikuResponse retVal = ((NordazoDrukiPortType)(this)).DrukiNajnowszaWersjaPliku(inValue);
            return retVal.nowszeWersje;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzUpoInfoResponse NordazoDrukiPortType.PobierzUpoInfo(PobierzUpoInfoRequest request) {
            return base.Channel.PobierzUpoInfo(request);
        }
        
        public DrukPaczkaInfo PobierzUpoInfo() {
            PobierzUpoInfoRequest inValue = new PobierzUpoInfoRequest();
            PobierzUpoInfoResponse retVal = ((NordazoDrukiPortType)(this)).PobierzUpoInfo(inValue);
            return retVal.upoInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzDrukInfoResponse NordazoDrukiPortType.PobierzDrukInfo(PobierzDrukInfoRequest request) {
            return base.Channel.PobierzDrukInfo(request);
        }
        
        public DrukPaczkaInfo PobierzDrukInfo(PobierzDrukInput PobierzDrukInput) {
            PobierzDrukInfoRequest inValue = new PobierzDrukInfoRequest();
            inValue.PobierzDrukInput = PobierzDrukInput;
            PobierzDrukInfoResponse retVal = ((NordazoDrukiPortType)(this)).PobierzDrukInfo(inValue);
            return retVal.drukiInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListaDzialowGlownychResponse NordazoDrukiPortType.ListaDzialowGlownych(ListaDzialowGlownychRequest request) {
            return base.Channel.ListaDzialowGlownych(request);
        }
        
        public KomunikatListaDzialowGlownych ListaDzialowGlownych() {
            ListaDzialowGlownychRequest inValue = new ListaDzialowGlownychRequest();
            ListaDzialowGlownychResponse retVal = ((NordazoDrukiPortType)(this)).ListaDzialowGlownych(inValue);
            return retVal.listaDzialow;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PropozycjaDrukuZglosResponse NordazoDrukiPortType.PropozycjaDrukuZglos(PropozycjaDrukuZglosRequest request) {
            return base.Channel.PropozycjaDrukuZglos(request);
        }
        
        public PropozycjaDrukuKomunikat PropozycjaDrukuZglos(PropozycjaDrukuInfo propozycjaDrukuInfo) {
            PropozycjaDrukuZglosRequest inValue = new PropozycjaDrukuZglosRequest();
            inValue.propozycjaDrukuInfo = propozycjaDrukuInfo;
            PropozycjaDrukuZglosResponse retVal = ((NordazoDrukiPortType)(this)).PropozycjaDrukuZglos(inValue);
            return retVal.propozycjaDrukuKomunikat;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UwagaDoDrukuZglosResponse NordazoDrukiPortType.UwagaDoDrukuZglos(UwagaDoDrukuZglosRequest request) {
            return base.Channel.UwagaDoDrukuZglos(request);
        }
        
        public UwagaDoDrukuKomunikat UwagaDoDrukuZglos(UwagaDoDrukuInfo uwagaDoDrukuInfo) {
            UwagaDoDrukuZglosRequest inValue = new UwagaDoDrukuZglosRequest();
            inValue.uwagaDoDrukuInfo = uwagaDoDrukuInfo;
            UwagaDoDrukuZglosResponse retVal = ((NordazoDrukiPortType)(this)).UwagaDoDrukuZglos(inValue);
            return retVal.uwagaDoDrukuKomunikat;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzPrzykladyWypelnienResponse NordazoDrukiPortType.PobierzPrzykladyWypelnien(PobierzPrzykladyWypelnienRequest request) {
            return base.Channel.PobierzPrzykladyWypelnien(request);
        }
        
        public PrzykladyWypelnien PobierzPrzykladyWypelnien(IdDrukIdWersja IdDrukIdWersja) {
            PobierzPrzykladyWypelnienRequest inValue = new PobierzPrzykladyWypelnienRequest();
            inValue.IdDrukIdWersja = IdDrukIdWersja;
            PobierzPrzykladyWypelnienResponse retVal = ((NordazoDrukiPortType)(this)).PobierzPrzykladyWypelnien(inValue);
            return retVal.PrzykladyWypelnien;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DaneAutoryzujaceInfoResponse NordazoDrukiPortType.DaneAutoryzujaceInfo(DaneAutoryzujaceInfoRequest request) {
            return base.Channel.DaneAutoryzujaceInfo(request);
        }
        
        public DaneAutoryzujaceInfo DaneAutoryzujaceInfo() {
            DaneAutoryzujaceInfoRequest inValue = new DaneAutoryzujaceInfoRequest();
            DaneAutoryzujaceInfoResponse retVal = ((NordazoDrukiPortType)(this)).DaneAutoryzujaceInfo(inValue);
            return retVal.DaneAutoryzujaceInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzFilmyInstruktazoweResponse NordazoDrukiPortType.PobierzFilmyInstruktazowe(PobierzFilmyInstruktazoweRequest request) {
            return base.Channel.PobierzFilmyInstruktazowe(request);
        }
        
        public ListaFilmowResponse PobierzFilmyInstruktazowe() {
            PobierzFilmyInstruktazoweRequest inValue = new PobierzFilmyInstruktazoweRequest();
            PobierzFilmyInstruktazoweResponse retVal = ((NordazoDrukiPortType)(this)).PobierzFilmyInstruktazowe(inValue);
            return retVal.ListaFilmow;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRemoteServiceCredentialsResponse NordazoDrukiPortType.GetRemoteServiceCredentials(GetRemoteServiceCredentialsRequest request) {
            return base.Channel.GetRemoteServiceCredentials(request);
        }
        
        public RemoteService GetRemoteServiceCredentials(RemoteServiceAuthIds RemoteServiceAuthIds) {
            GetRemoteServiceCredentialsRequest inValue = new GetRemoteServiceCredentialsRequest();
            inValue.RemoteServiceAuthIds = RemoteServiceAuthIds;
            GetRemoteServiceCredentialsResponse retVal = ((NordazoDrukiPortType)(this)).GetRemoteServiceCredentials(inValue);
            return retVal.RemoteService;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetChangelogResponse NordazoDrukiPortType.GetChangelog(GetChangelogRequest request) {
            return base.Channel.GetChangelog(request);
        }
        
        public ChangelogHtml GetChangelog(string AppVersion) {
            GetChangelogRequest inValue = new GetChangelogRequest();
            inValue.AppVersion = AppVersion;
            GetChangelogResponse retVal = ((NordazoDrukiPortType)(this)).GetChangelog(inValue);
            return retVal.Changelog;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzInformacjeODrukuResponse NordazoDrukiPortType.PobierzInformacjeODruku(PobierzInformacjeODrukuRequest request) {
            return base.Channel.PobierzInformacjeODruku(request);
        }
        
        public InformacjeODruku PobierzInformacjeODruku(IdDrukIdWersja IdDrukIdWersja) {
            PobierzInformacjeODrukuRequest inValue = new PobierzInformacjeODrukuRequest();
            inValue.IdDrukIdWersja = IdDrukIdWersja;
            PobierzInformacjeODrukuResponse retVal = ((NordazoDrukiPortType)(this)).PobierzInformacjeODruku(inValue);
            return retVal.InformacjeODruku;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzDaneDrukuResponse NordazoDrukiPortType.PobierzDaneDruku(PobierzDaneDrukuRequest request) {
            return base.Channel.PobierzDaneDruku(request);
        }
        
        public DaneDruku PobierzDaneDruku(IdDrukIdWersja IdDrukIdWersja) {
            PobierzDaneDrukuRequest inValue = new PobierzDaneDrukuRequest();
            inValue.IdDrukIdWersja = IdDrukIdWersja;
            PobierzDaneDrukuResponse retVal = ((NordazoDrukiPortType)(this)).PobierzDaneDruku(inValue);
            return retVal.DaneDruku;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzInformacjeODokumentachIFakturachResponse NordazoDrukiPortType.PobierzInformacjeODokumentachIFakturach(PobierzInformacjeODokumentachIFakturachRequest request) {
            return base.Channel.PobierzInformacjeODokumentachIFakturach(request);
        }
        
        public InformacjaODokumencie[] PobierzInformacjeODokumentachIFakturach(int rodzajDruku) {
            PobierzInformacjeODokumentachIFakturachRequest inValue = new PobierzInformacjeODokumentachIFakturachRequest();
            inValue.rodzajDruku = rodzajDruku;
            PobierzInformacjeODokumentachIFakturachResponse retVal = ((NordazoDrukiPortType)(this)).PobierzInformacjeODokumentachIFakturach(inValue);
            return retVal.InformacjeODokumencie;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzInformacjeONajnowszejWersjiDokumentuResponse NordazoDrukiPortType.PobierzInformacjeONajnowszejWersjiDokumentu(PobierzInformacjeONajnowszejWersjiDokumentuRequest request) {
            return base.Channel.PobierzInformacjeONajnowszejWersjiDokumentu(request);
        }
        
        public InformacjaODokumencie PobierzInformacjeONajnowszejWersjiDokumentu(int rodzajDruku) {
            PobierzInformacjeONajnowszejWersjiDokumentuRequest inValue = new PobierzInformacjeONajnowszejWersjiDokumentuRequest();
            inValue.rodzajDruku = rodzajDruku;
            PobierzInformacjeONajnowszejWersjiDokumentuResponse retVal = ((NordazoDrukiPortType)(this)).PobierzInformacjeONajnowszejWersjiDokumentu(inValue);
            return retVal.InformacjeODokumencie;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFinancialStatementFileInformationResponse NordazoDrukiPortType.GetFinancialStatementFileInformation(GetFinancialStatementFileInformationRequest request) {
            return base.Channel.GetFinancialStatementFileInformation(request);
        }
        
        public FinancialStatementFileInformationOutParams GetFinancialStatementFileInformation(FinancialStatementFileInformationInParams financialStatementFileInformationInParams) {
            GetFinancialStatementFileInformationRequest inValue = new GetFinancialStatementFileInformationRequest();
            inValue.financialStatementFileInformationInParams = financialStatementFileInformationInParams;
            GetFinancialStatementFileInformationResponse retVal = ((NordazoDrukiPortType)(this)).GetFinancialStatementFileInformation(inValue);
            return retVal.financialStatementFileInformationOutParams;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelatedFormInformationResponse NordazoDrukiPortType.GetRelatedFormInformation(GetRelatedFormInformationRequest request) {
            return base.Channel.GetRelatedFormInformation(request);
        }
        
        public GetRelatedFormInformationOutParams GetRelatedFormInformation(int IdDrukParent, int IdDruk, int IdWersja) {
            GetRelatedFormInformationRequest inValue = new GetRelatedFormInformationRequest();
            inValue.IdDrukParent = IdDrukParent;
            inValue.IdDruk = IdDruk;
            inValue.IdWersja = IdWersja;
            GetRelatedFormInformationResponse retVal = ((NordazoDrukiPortType)(this)).GetRelatedFormInformation(inValue);
            return retVal.getRelatedFormInformationOutParams;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetJpkFileInformationResponse NordazoDrukiPortType.GetJpkFileInformation(GetJpkFileInformationRequest request) {
            return base.Channel.GetJpkFileInformation(request);
        }
        
        public JpkFileInformationOutParams GetJpkFileInformation(JpkFileInformationInParams JpkFileInformationInParams) {
            GetJpkFileInformationRequest inValue = new GetJpkFileInformationRequest();
            inValue.JpkFileInformationInParams = JpkFileInformationInParams;
            GetJpkFileInformationResponse retVal = ((NordazoDrukiPortType)(this)).GetJpkFileInformation(inValue);
            return retVal.JpkFileInformationOutParams;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AllowToUseXmlDsigFilter2ForKrsResponse NordazoDrukiPortType.AllowToUseXmlDsigFilter2ForKrs(AllowToUseXmlDsigFilter2ForKrsRequest request) {
            return base.Channel.AllowToUseXmlDsigFilter2ForKrs(request);
        }
        
        public bool AllowToUseXmlDsigFilter2ForKrs() {
            AllowToUseXmlDsigFilter2ForKrsRequest inValue = new AllowToUseXmlDsigFilter2ForKrsRequest();
            AllowToUseXmlDsigFilter2ForKrsResponse retVal = ((NordazoDrukiPortType)(this)).AllowToUseXmlDsigFilter2ForKrs(inValue);
            return retVal.AllowToUseXmlDsigFilter2ForKrs;
        }
    }
}
