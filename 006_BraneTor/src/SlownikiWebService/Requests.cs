namespace BraneTor.SlownikiWebService {
    using System.ServiceModel;
    
    
    /// <summary>
    /// Wrapped contract: the body is one element named by WrapperName in namespace "urn:s". Its
    /// member has an empty namespace and so is unqualified. Renaming either breaks matching with
    /// the service.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionary", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetDictionaryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionaryVersionInfo DictionaryVersionInfo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionaryResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetDictionaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionaryInfo DictionaryInfo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionaries", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetDictionariesRequest {
        
        /// <summary>
        /// The whole array travels as a single body member.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionaryVersionInfo[] ArrayOfDictionaryVersionInfo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionariesResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetDictionariesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionariesInfo DictionariesInfo;
    }
    
    /// <summary>
    /// No body members, so the request is only an empty GetAllDictionaries element.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllDictionaries", WrapperNamespace="urn:s", IsWrapped=true)]
    public class GetAllDictionariesRequest {
    }
}
