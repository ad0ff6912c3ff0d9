namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AppRegPortTypeClient : System.ServiceModel.ClientBase<AppRegPortType>, AppRegPortType {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppRegPortTypeClient() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppRegPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppRegPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppRegPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppRegPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaAktywacjaAsystentResponse AppRegPortType.AplikacjaAktywacjaAsystent(AplikacjaAktywacjaAsystentRequest request) {
            return base.Channel.AplikacjaAktywacjaAsystent(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAsystent AplikacjaAktywacjaAsystent(AktywacjaAsystentInfo aktywacjaAplikacjiInfo) {
            AplikacjaAktywacjaAsystentRequest inValue = new AplikacjaAktywacjaAsystentRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaAktywacjaAsystent(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaDezaktywacjaAsystentResponse AppRegPortType.AplikacjaDezaktywacjaAsystent(AplikacjaDezaktywacjaAsystentRequest request) {
            return base.Channel.AplikacjaDezaktywacjaAsystent(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAsystent AplikacjaDezaktywacjaAsystent(AktywacjaAsystentInfo aktywacjaAplikacjiInfo) {
            AplikacjaDezaktywacjaAsystentRequest inValue = new AplikacjaDezaktywacjaAsystentRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaDezaktywacjaAsystent(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaAktywacjaResponse AppRegPortType.AplikacjaAktywacja(AplikacjaAktywacjaRequest request) {
            return base.Channel.AplikacjaAktywacja(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaAktywacja(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            AplikacjaAktywacjaRequest inValue = new AplikacjaAktywacjaRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaAktywacja(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DataTestowaResponse AppRegPortType.DataTestowa(DataTestowaRequest request) {
            return base.Channel.DataTestowa(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.DateTime DataTestowa() {
            DataTestowaRequest inValue = new DataTestowaRequest();
            return ((AppRegPortType)(this)).DataTestowa(inValue).data;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestPolaczeniaWebServiceResponse AppRegPortType.TestPolaczeniaWebService(TestPolaczeniaWebServiceRequest request) {
            return base.Channel.TestPolaczeniaWebService(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.DateTime TestPolaczeniaWebService() {
            TestPolaczeniaWebServiceRequest inValue = new TestPolaczeniaWebServiceRequest();
            return ((AppRegPortType)(this)).TestPolaczeniaWebService(inValue).data;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaAktywacjaEWydanieResponse AppRegPortType.AplikacjaAktywacjaEWydanie(AplikacjaAktywacjaEWydanieRequest request) {
            return base.Channel.AplikacjaAktywacjaEWydanie(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaAktywacjaEWydanie(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            AplikacjaAktywacjaEWydanieRequest inValue = new AplikacjaAktywacjaEWydanieRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaAktywacjaEWydanie(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaRejestracjaResponse AppRegPortType.AplikacjaRejestracja(AplikacjaRejestracjaRequest request) {
            return base.Channel.AplikacjaRejestracja(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaRejestracja(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            AplikacjaRejestracjaRequest inValue = new AplikacjaRejestracjaRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaRejestracja(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaDeaktywacjaResponse AppRegPortType.AplikacjaDeaktywacja(AplikacjaDeaktywacjaRequest request) {
            return base.Channel.AplikacjaDeaktywacja(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaDeaktywacja(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            AplikacjaDeaktywacjaRequest inValue = new AplikacjaDeaktywacjaRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaDeaktywacja(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaWeryfikacjaResponse AppRegPortType.AplikacjaWeryfikacja(AplikacjaWeryfikacjaRequest request) {
            return base.Channel.AplikacjaWeryfikacja(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaWeryfikacja(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            AplikacjaWeryfikacjaRequest inValue = new AplikacjaWeryfikacjaRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).AplikacjaWeryfikacja(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EmailZadanieWeryfikacjiResponse AppRegPortType.EmailZadanieWeryfikacji(EmailZadanieWeryfikacjiRequest request) {
            return base.Channel.EmailZadanieWeryfikacji(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja EmailZadanieWeryfikacji(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            EmailZadanieWeryfikacjiRequest inValue = new EmailZadanieWeryfikacjiRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).EmailZadanieWeryfikacji(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EmailZadanieWeryfikacjiRodzajResponse AppRegPortType.EmailZadanieWeryfikacjiRodzaj(EmailZadanieWeryfikacjiRodzajRequest request) {
            return base.Channel.EmailZadanieWeryfikacjiRodzaj(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja EmailZadanieWeryfikacjiRodzaj(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo, int rodzajKonta) {
            EmailZadanieWeryfikacjiRodzajRequest inValue = new EmailZadanieWeryfikacjiRodzajRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            inValue.rodzajKonta = rodzajKonta;
            return ((AppRegPortType)(this)).EmailZadanieWeryfikacjiRodzaj(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EmailSprawdzWeryfikacjeResponse AppRegPortType.EmailSprawdzWeryfikacje(EmailSprawdzWeryfikacjeRequest request) {
            return base.Channel.EmailSprawdzWeryfikacje(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja EmailSprawdzWeryfikacje(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            EmailSprawdzWeryfikacjeRequest inValue = new EmailSprawdzWeryfikacjeRequest();
            inValue.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            return ((AppRegPortType)(this)).EmailSprawdzWeryfikacje(inValue).komunikatAktywacja;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RodzajKontaPobierzResponse AppRegPortType.RodzajKontaPobierz(RodzajKontaPobierzRequest request) {
            return base.Channel.RodzajKontaPobierz(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatKonto RodzajKontaPobierz(LoginHaslo LoginHaslo) {
            RodzajKontaPobierzRequest inValue = new RodzajKontaPobierzRequest();
            inValue.LoginHaslo = LoginHaslo;
            return ((AppRegPortType)(this)).RodzajKontaPobierz(inValue).RodzajKonta;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WyswietlDaneLogowaniaResponse AppRegPortType.WyswietlDaneLogowania(WyswietlDaneLogowaniaRequest request) {
            return base.Channel.WyswietlDaneLogowania(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WyswietlDaneLogowania WyswietlDaneLogowania(AktywacjaAsystentInfo AktywacjaAsystentInfo) {
            WyswietlDaneLogowaniaRequest inValue = new WyswietlDaneLogowaniaRequest();
            inValue.AktywacjaAsystentInfo = AktywacjaAsystentInfo;
            return ((AppRegPortType)(this)).WyswietlDaneLogowania(inValue).WyswietlDaneLogowania;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WyslijKodAktywacyjnyResponse AppRegPortType.WyslijKodAktywacyjny(WyslijKodAktywacyjnyRequest request) {
            return base.Channel.WyslijKodAktywacyjny(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatStatus WyslijKodAktywacyjny(string email) {
            WyslijKodAktywacyjnyRequest inValue = new WyslijKodAktywacyjnyRequest();
            inValue.email = email;
            return ((AppRegPortType)(this)).WyslijKodAktywacyjny(inValue).KomunikatStatus;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrzypomnijNazweUzytkownikaResponse AppRegPortType.PrzypomnijNazweUzytkownika(PrzypomnijNazweUzytkownikaRequest request) {
            return base.Channel.PrzypomnijNazweUzytkownika(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatStatus PrzypomnijNazweUzytkownika(string emailUzytkownicy, string[] Uzytkownik) {
            PrzypomnijNazweUzytkownikaRequest inValue = new PrzypomnijNazweUzytkownikaRequest();
            inValue.emailUzytkownicy = emailUzytkownicy;
            inValue.Uzytkownik = Uzytkownik;
            return ((AppRegPortType)(this)).PrzypomnijNazweUzytkownika(inValue).KomunikatStatus;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicensesListResponse AppRegPortType.GetLicensesList(GetLicensesListRequest request) {
            return base.Channel.GetLicensesList(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LicensesList GetLicensesList(GetLicensesInput Input) {
            GetLicensesListRequest inValue = new GetLicensesListRequest();
            inValue.Input = Input;
            return ((AppRegPortType)(this)).GetLicensesList(inValue).LicensesList;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AplikacjaAktywacjaAccessResponse AppRegPortType.AplikacjaAktywacjaAccess(AplikacjaAktywacjaAccessRequest request) {
            return base.Channel.AplikacjaAktywacjaAccess(request);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KomunikatAktywacja AplikacjaAktywacjaAccess(int idApp, int accessId) {
            AplikacjaAktywacjaAccessRequest inValue = new AplikacjaAktywacjaAccessRequest();
            inValue.idApp = idApp;
            inValue.accessId = accessId;
            return ((AppRegPortType)(this)).AplikacjaAktywacjaAccess(inValue).komunikatAktywacja;
        }
    }
}
