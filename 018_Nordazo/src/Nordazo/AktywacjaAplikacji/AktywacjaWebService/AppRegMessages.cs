namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaAsystent", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaAsystentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAsystentInfo aktywacjaAplikacjiInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaAsystentResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaAsystentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAsystent komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaDezaktywacjaAsystent", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaDezaktywacjaAsystentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAsystentInfo aktywacjaAplikacjiInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaDezaktywacjaAsystentResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaDezaktywacjaAsystentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAsystent komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacja", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DataTestowa", WrapperNamespace="urn:s", IsWrapped=true)]
    public class DataTestowaRequest {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailZadanieWeryfikacji", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailZadanieWeryfikacjiRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailZadanieWeryfikacjiResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailZadanieWeryfikacjiResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailZadanieWeryfikacjiRodzaj", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailZadanieWeryfikacjiRodzajRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int rodzajKonta;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailZadanieWeryfikacjiRodzajResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailZadanieWeryfikacjiRodzajResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailSprawdzWeryfikacje", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailSprawdzWeryfikacjeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EmailSprawdzWeryfikacjeResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class EmailSprawdzWeryfikacjeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RodzajKontaPobierz", WrapperNamespace="urn:s", IsWrapped=true)]
    public class RodzajKontaPobierzRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public LoginHaslo LoginHaslo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RodzajKontaPobierzResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class RodzajKontaPobierzResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatKonto RodzajKonta;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WyswietlDaneLogowania", WrapperNamespace="urn:s", IsWrapped=true)]
    public class WyswietlDaneLogowaniaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAsystentInfo AktywacjaAsystentInfo;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WyswietlDaneLogowaniaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class WyswietlDaneLogowaniaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public WyswietlDaneLogowania WyswietlDaneLogowania;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WyslijKodAktywacyjny", WrapperNamespace="urn:s", IsWrapped=true)]
    public class WyslijKodAktywacyjnyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string email;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WyslijKodAktywacyjnyResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class WyslijKodAktywacyjnyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatStatus KomunikatStatus;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PrzypomnijNazweUzytkownika", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PrzypomnijNazweUzytkownikaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string emailUzytkownicy;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string[] Uzytkownik;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PrzypomnijNazweUzytkownikaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class PrzypomnijNazweUzytkownikaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatStatus KomunikatStatus;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensesList", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetLicensesListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public GetLicensesInput Input;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicensesListResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetLicensesListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public LicensesList LicensesList;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaAccess", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaAccessRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int idApp;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int accessId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaAccessResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class AplikacjaAktywacjaAccessResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;
    }
}
