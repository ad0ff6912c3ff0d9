#pragma warning disable 1591

namespace BraneTor.KomunikatyWebService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KomunikatyPobierz", WrapperNamespace="urn:s", IsWrapped=true)]
    public class KomunikatyPobierzRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int idApp;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int rodzajLicencji;
        
        /// <remarks/>
        public KomunikatyPobierzRequest() {
        }
        
        /// <remarks/>
        public KomunikatyPobierzRequest(int idApp, int rodzajLicencji) {
            this.idApp = idApp;
            this.rodzajLicencji = rodzajLicencji;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KomunikatyPobierzResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    public class KomunikatyPobierzResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public BraneTor.KomunikatyWebService.Komunikat[] @return;
        
        /// <remarks/>
        public KomunikatyPobierzResponse() {
        }
        
        /// <remarks/>
        public KomunikatyPobierzResponse(BraneTor.KomunikatyWebService.Komunikat[] @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class KomunikatyAplikacjiNordazoPortTypeClient : System.ServiceModel.ClientBase<KomunikatyAplikacjiNordazoPortType>, KomunikatyAplikacjiNordazoPortType {
        
        /// <remarks/>
        public KomunikatyAplikacjiNordazoPortTypeClient() {
        }
        
        /// <remarks/>
        public KomunikatyAplikacjiNordazoPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public KomunikatyAplikacjiNordazoPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public KomunikatyAplikacjiNordazoPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public KomunikatyAplikacjiNordazoPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        KomunikatyPobierzResponse KomunikatyWebService.KomunikatyAplikacjiNordazoPortType.KomunikatyPobierz(KomunikatyPobierzRequest request) {
            return base.Channel.KomunikatyPobierz(request);
        }
        
        /// <remarks/>
        public BraneTor.KomunikatyWebService.Komunikat[] KomunikatyPobierz(int idApp, int rodzajLicencji) {
            KomunikatyPobierzRequest inValue = new KomunikatyPobierzRequest();
            inValue.idApp = idApp;
            inValue.rodzajLicencji = rodzajLicencji;
            KomunikatyPobierzResponse retVal = ((KomunikatyAplikacjiNordazoPortType)(this)).KomunikatyPobierz(inValue);
            return retVal.@return;
        }
    }
}
