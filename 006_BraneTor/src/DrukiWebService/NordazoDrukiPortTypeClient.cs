namespace BraneTor.DrukiWebService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NordazoDrukiPortTypeClient : System.ServiceModel.ClientBase<NordazoDrukiPortType>, NordazoDrukiPortType {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NordazoDrukiPortTypeClient() : 
                base() {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NordazoDrukiPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NordazoDrukiPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NordazoDrukiPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NordazoDrukiPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiOstatnieZmianyResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukiOstatnieZmiany(DrukiOstatnieZmianyRequest request) {
            return base.Channel.DrukiOstatnieZmiany(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatOstatnieZmianyDruki DrukiOstatnieZmiany(int limit) {
            DrukiOstatnieZmianyRequest inValue = new DrukiOstatnieZmianyRequest();
            inValue.limit = limit;
            DrukiOstatnieZmianyResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukiOstatnieZmiany(inValue);
            return retVal.ostatnieZmiany;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajpopularniejszeResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukiNajpopularniejsze(DrukiNajpopularniejszeRequest request) {
            return base.Channel.DrukiNajpopularniejsze(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatNajpopularniejszeDruki DrukiNajpopularniejsze(int limit) {
            DrukiNajpopularniejszeRequest inValue = new DrukiNajpopularniejszeRequest();
            inValue.limit = limit;
            DrukiNajpopularniejszeResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukiNajpopularniejsze(inValue);
            return retVal.ostatnieZmiany;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukNajnowszaWersjaCzasowaResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukNajnowszaWersjaCzasowa(DrukNajnowszaWersjaCzasowaRequest request) {
            return base.Channel.DrukNajnowszaWersjaCzasowa(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DrukPaczkaInfo DrukNajnowszaWersjaCzasowa(int id) {
            DrukNajnowszaWersjaCzasowaRequest inValue = new DrukNajnowszaWersjaCzasowaRequest();
            inValue.id = id;
            DrukNajnowszaWersjaCzasowaResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukNajnowszaWersjaCzasowa(inValue);
            return retVal.nowszaWersja;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukNajnowszaWersjaPlikuResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukNajnowszaWersjaPliku(DrukNajnowszaWersjaPlikuRequest request) {
            return base.Channel.DrukNajnowszaWersjaPliku(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DrukPaczkaInfo DrukNajnowszaWersjaPliku(IdDrukIdWersja idDrukIdWersja, bool JestemZalacznikiem) {
            DrukNajnowszaWersjaPlikuRequest inValue = new DrukNajnowszaWersjaPlikuRequest();
            inValue.idDrukIdWersja = idDrukIdWersja;
            inValue.JestemZalacznikiem = JestemZalacznikiem;
            DrukNajnowszaWersjaPlikuResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukNajnowszaWersjaPliku(inValue);
            return retVal.nowszaWersja;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajnowszaWersjaCzasowaResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukiNajnowszaWersjaCzasowa(DrukiNajnowszaWersjaCzasowaRequest request) {
            return base.Channel.DrukiNajnowszaWersjaCzasowa(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DrukiPaczkaInfo DrukiNajnowszaWersjaCzasowa(int[] idDrukow) {
            DrukiNajnowszaWersjaCzasowaRequest inValue = new DrukiNajnowszaWersjaCzasowaRequest();
            inValue.idDrukow = idDrukow;
            DrukiNajnowszaWersjaCzasowaResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukiNajnowszaWersjaCzasowa(inValue);
            return retVal.nowszeWersje;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DrukiNajnowszaWersjaPlikuResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DrukiNajnowszaWersjaPliku(DrukiNajnowszaWersjaPlikuRequest request) {
            return base.Channel.DrukiNajnowszaWersjaPliku(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DrukiPaczkaInfo DrukiNajnowszaWersjaPliku(IdDrukIdWersja[] idDrukiIdWersje) {
            DrukiNajnowszaWersjaPlikuRequest inValue = new DrukiNajnowszaWersjaPlikuRequest();
            inValue.idDrukiIdWersje = idDrukiIdWersje;
            DrukiNajnowszaWersjaPlikuResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DrukiNajnowszaWersjaPliku(inValue);
            return retVal.nowszeWersje;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzUpoInfoResponse BraneTor.DrukiWebService.NordazoDrukiPortType.PobierzUpoInfo(PobierzUpoInfoRequest request) {
            return base.Channel.PobierzUpoInfo(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DrukPaczkaInfo PobierzUpoInfo() {
            PobierzUpoInfoRequest inValue = new PobierzUpoInfoRequest();
            PobierzUpoInfoResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).PobierzUpoInfo(inValue);
            return retVal.upoInfo;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListaDzialowGlownychResponse BraneTor.DrukiWebService.NordazoDrukiPortType.ListaDzialowGlownych(ListaDzialowGlownychRequest request) {
            return base.Channel.ListaDzialowGlownych(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatListaDzialowGlownych ListaDzialowGlownych() {
            ListaDzialowGlownychRequest inValue = new ListaDzialowGlownychRequest();
            ListaDzialowGlownychResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).ListaDzialowGlownych(inValue);
            return retVal.listaDzialow;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PropozycjaDrukuZglosResponse BraneTor.DrukiWebService.NordazoDrukiPortType.PropozycjaDrukuZglos(PropozycjaDrukuZglosRequest request) {
            return base.Channel.PropozycjaDrukuZglos(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PropozycjaDrukuKomunikat PropozycjaDrukuZglos(PropozycjaDrukuInfo propozycjaDrukuInfo) {
            PropozycjaDrukuZglosRequest inValue = new PropozycjaDrukuZglosRequest();
            inValue.propozycjaDrukuInfo = propozycjaDrukuInfo;
            PropozycjaDrukuZglosResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).PropozycjaDrukuZglos(inValue);
            return retVal.propozycjaDrukuKomunikat;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UwagaDoDrukuZglosResponse BraneTor.DrukiWebService.NordazoDrukiPortType.UwagaDoDrukuZglos(UwagaDoDrukuZglosRequest request) {
            return base.Channel.UwagaDoDrukuZglos(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UwagaDoDrukuKomunikat UwagaDoDrukuZglos(UwagaDoDrukuInfo uwagaDoDrukuInfo) {
            UwagaDoDrukuZglosRequest inValue = new UwagaDoDrukuZglosRequest();
            inValue.uwagaDoDrukuInfo = uwagaDoDrukuInfo;
            UwagaDoDrukuZglosResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).UwagaDoDrukuZglos(inValue);
            return retVal.uwagaDoDrukuKomunikat;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzPrzykladyWypelnienResponse BraneTor.DrukiWebService.NordazoDrukiPortType.PobierzPrzykladyWypelnien(PobierzPrzykladyWypelnienRequest request) {
            return base.Channel.PobierzPrzykladyWypelnien(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PrzykladyWypelnien PobierzPrzykladyWypelnien(IdDrukIdWersja IdDrukIdWersja) {
            PobierzPrzykladyWypelnienRequest inValue = new PobierzPrzykladyWypelnienRequest();
            inValue.IdDrukIdWersja = IdDrukIdWersja;
            PobierzPrzykladyWypelnienResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).PobierzPrzykladyWypelnien(inValue);
            return retVal.PrzykladyWypelnien;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DaneAutoryzujaceInfoResponse BraneTor.DrukiWebService.NordazoDrukiPortType.DaneAutoryzujaceInfo(DaneAutoryzujaceInfoRequest request) {
            return base.Channel.DaneAutoryzujaceInfo(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DaneAutoryzujaceInfo DaneAutoryzujaceInfo() {
            DaneAutoryzujaceInfoRequest inValue = new DaneAutoryzujaceInfoRequest();
            DaneAutoryzujaceInfoResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).DaneAutoryzujaceInfo(inValue);
            return retVal.DaneAutoryzujaceInfo;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PobierzFilmyInstruktazoweResponse BraneTor.DrukiWebService.NordazoDrukiPortType.PobierzFilmyInstruktazowe(PobierzFilmyInstruktazoweRequest request) {
            return base.Channel.PobierzFilmyInstruktazowe(request);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ListaFilmowResponse PobierzFilmyInstruktazowe() {
            PobierzFilmyInstruktazoweRequest inValue = new PobierzFilmyInstruktazoweRequest();
            PobierzFilmyInstruktazoweResponse retVal = ((BraneTor.DrukiWebService.NordazoDrukiPortType)(this)).PobierzFilmyInstruktazowe(inValue);
            return retVal.ListaFilmow;
        }
    }
}
