namespace BraneTor.SlownikiWebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDictionariesUpdateInfo", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDictionariesUpdateInfoRequest {
        
        public GetDictionariesUpdateInfoRequest() {
            ;
        }
    }
}
