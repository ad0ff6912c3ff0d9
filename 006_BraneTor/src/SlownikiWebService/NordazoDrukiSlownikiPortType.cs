namespace BraneTor.SlownikiWebService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.forms.example/soap/NordazoDrukiSlowniki", ConfigurationName="SlownikiWebService.NordazoDrukiSlownikiPortType")]
    public interface NordazoDrukiSlownikiPortType {
        
        // CODEGEN: Generating message contract since element name request is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DictionaryValue))]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetDictionaryResponse GetDictionary(GetDictionaryRequest request);
        
        // CODEGEN: Generating message contract since element name request is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DictionaryValue))]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetDictionariesResponse GetDictionaries(GetDictionariesRequest request);
        
        // CODEGEN: Generating message contract since element name request is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DictionaryValue))]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetAllDictionariesResponse GetAllDictionaries(GetAllDictionariesRequest request);
        
        // CODEGEN: Generating message contract since element name request is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DictionaryValue))]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetDictionariesUpdateInfoResponse GetDictionariesUpdateInfo(GetDictionariesUpdateInfoRequest request);
    }
}
