namespace BraneTor.SlownikiWebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionariesUpdateInfoResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDictionariesUpdateInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public DictionariesUpdateInfo DictionariesUpdateInfo;
        
        public GetDictionariesUpdateInfoResponse() {
            ;
        }
        
        public GetDictionariesUpdateInfoResponse(DictionariesUpdateInfo DictionariesUpdateInfo) {
            this.DictionariesUpdateInfo = DictionariesUpdateInfo;
        }
    }
}
