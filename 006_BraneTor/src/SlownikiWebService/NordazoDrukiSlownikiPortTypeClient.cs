namespace BraneTor.SlownikiWebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NordazoDrukiSlownikiPortTypeClient : System.ServiceModel.ClientBase<NordazoDrukiSlownikiPortType>, NordazoDrukiSlownikiPortType {
        
        public NordazoDrukiSlownikiPortTypeClient() : 
                this(SettingsBinding(), new System.ServiceModel.EndpointAddress(BraneTor.Properties.Settings.Default.NordazoDrukiSlownikiAddress)) {
            ;
        }
        
        // The address comes from the setting NordazoDrukiSlownikiAddress; an http address (a stand-in on
        // this machine) is called without transport security.
        private static System.ServiceModel.BasicHttpBinding SettingsBinding() {
            return new System.ServiceModel.BasicHttpBinding(BraneTor.Properties.Settings.Default.NordazoDrukiSlownikiAddress.StartsWith("http:") ? System.ServiceModel.BasicHttpSecurityMode.None : System.ServiceModel.BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = 65536000 };
        }
        
        public NordazoDrukiSlownikiPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
            ;
        }
        
        public NordazoDrukiSlownikiPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            ;
        }
        
        public NordazoDrukiSlownikiPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            ;
        }
        
        public NordazoDrukiSlownikiPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
            ;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDictionaryResponse NordazoDrukiSlownikiPortType.GetDictionary(GetDictionaryRequest request) {
            return base.Channel.GetDictionary(request);
        }
        
        public DictionaryInfo GetDictionary(DictionaryVersionInfo DictionaryVersionInfo) {
            GetDictionaryRequest inValue = new GetDictionaryRequest();
            inValue.DictionaryVersionInfo = DictionaryVersionInfo;
            GetDictionaryResponse retVal = ((NordazoDrukiSlownikiPortType)(this)).GetDictionary(inValue);
            return retVal.DictionaryInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDictionariesResponse NordazoDrukiSlownikiPortType.GetDictionaries(GetDictionariesRequest request) {
            return base.Channel.GetDictionaries(request);
        }
        
        public DictionariesInfo GetDictionaries(DictionaryVersionInfo[] ArrayOfDictionaryVersionInfo) {
            GetDictionariesRequest inValue = new GetDictionariesRequest();
            inValue.ArrayOfDictionaryVersionInfo = ArrayOfDictionaryVersionInfo;
            GetDictionariesResponse retVal = ((NordazoDrukiSlownikiPortType)(this)).GetDictionaries(inValue);
            return retVal.DictionariesInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllDictionariesResponse NordazoDrukiSlownikiPortType.GetAllDictionaries(GetAllDictionariesRequest request) {
            return base.Channel.GetAllDictionaries(request);
        }
        
        public DictionariesInfo GetAllDictionaries() {
            GetAllDictionariesRequest inValue = new GetAllDictionariesRequest();
            GetAllDictionariesResponse retVal = ((NordazoDrukiSlownikiPortType)(this)).GetAllDictionaries(inValue);
            return retVal.DictionariesInfo;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDictionariesUpdateInfoResponse NordazoDrukiSlownikiPortType.GetDictionariesUpdateInfo(GetDictionariesUpdateInfoRequest request) {
            return base.Channel.GetDictionariesUpdateInfo(request);
        }
        
        public DictionariesUpdateInfo GetDictionariesUpdateInfo() {
            GetDictionariesUpdateInfoRequest inValue = new GetDictionariesUpdateInfoRequest();
            GetDictionariesUpdateInfoResponse retVal = ((NordazoDrukiSlownikiPortType)(this)).GetDictionariesUpdateInfo(inValue);
            return retVal.DictionariesUpdateInfo;
        }
    }
}
