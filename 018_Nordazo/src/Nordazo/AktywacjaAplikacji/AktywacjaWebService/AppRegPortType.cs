namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:s", ConfigurationName="AktywacjaWebService.AppRegPortType")]
    public interface AppRegPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaAktywacjaAsystent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaAktywacjaAsystentResponse AplikacjaAktywacjaAsystent(AplikacjaAktywacjaAsystentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaDezaktywacjaAsystent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaDezaktywacjaAsystentResponse AplikacjaDezaktywacjaAsystent(AplikacjaDezaktywacjaAsystentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaAktywacja", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaAktywacjaResponse AplikacjaAktywacja(AplikacjaAktywacjaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#DataTestowa", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        DataTestowaResponse DataTestowa(DataTestowaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#TestPolaczeniaWebService", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        TestPolaczeniaWebServiceResponse TestPolaczeniaWebService(TestPolaczeniaWebServiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaAktywacjaEWydanie", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaAktywacjaEWydanieResponse AplikacjaAktywacjaEWydanie(AplikacjaAktywacjaEWydanieRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaRejestracja", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaRejestracjaResponse AplikacjaRejestracja(AplikacjaRejestracjaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaDeaktywacja", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaDeaktywacjaResponse AplikacjaDeaktywacja(AplikacjaDeaktywacjaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaWeryfikacja", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaWeryfikacjaResponse AplikacjaWeryfikacja(AplikacjaWeryfikacjaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#EmailZadanieWeryfikacji", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        EmailZadanieWeryfikacjiResponse EmailZadanieWeryfikacji(EmailZadanieWeryfikacjiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#EmailZadanieWeryfikacjiRodzaj", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        EmailZadanieWeryfikacjiRodzajResponse EmailZadanieWeryfikacjiRodzaj(EmailZadanieWeryfikacjiRodzajRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#EmailSprawdzWeryfikacje", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        EmailSprawdzWeryfikacjeResponse EmailSprawdzWeryfikacje(EmailSprawdzWeryfikacjeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#RodzajKontaPobierz", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        RodzajKontaPobierzResponse RodzajKontaPobierz(RodzajKontaPobierzRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#WyswietlDaneLogowania", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        WyswietlDaneLogowaniaResponse WyswietlDaneLogowania(WyswietlDaneLogowaniaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#WyslijKodAktywacyjny", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        WyslijKodAktywacyjnyResponse WyslijKodAktywacyjny(WyslijKodAktywacyjnyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#PrzypomnijNazweUzytkownika", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        PrzypomnijNazweUzytkownikaResponse PrzypomnijNazweUzytkownika(PrzypomnijNazweUzytkownikaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#GetLicensesList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetLicensesListResponse GetLicensesList(GetLicensesListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s#AplikacjaAktywacjaAccess", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        AplikacjaAktywacjaAccessResponse AplikacjaAktywacjaAccess(AplikacjaAktywacjaAccessRequest request);
    }
}
