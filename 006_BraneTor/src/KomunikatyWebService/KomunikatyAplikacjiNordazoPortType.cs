namespace BraneTor.KomunikatyWebService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.forms.example/soap/KomunikatyAplikacjiNordazo", ConfigurationName="KomunikatyWebService.KomunikatyAplikacjiNordazoPortType")]
    public interface KomunikatyAplikacjiNordazoPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Komunikat))]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        KomunikatyPobierzResponse KomunikatyPobierz(KomunikatyPobierzRequest request);
    }
}
