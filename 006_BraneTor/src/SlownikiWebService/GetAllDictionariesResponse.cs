namespace BraneTor.SlownikiWebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllDictionariesResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAllDictionariesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionariesInfo DictionariesInfo;
        
        public GetAllDictionariesResponse() {
            ;
        }
        
        public GetAllDictionariesResponse(DictionariesInfo DictionariesInfo) {
            this.DictionariesInfo = DictionariesInfo;
        }
    }
}
