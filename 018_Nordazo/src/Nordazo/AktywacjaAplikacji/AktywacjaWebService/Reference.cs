namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DataTestowaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class DataTestowaResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.DateTime data;

        public DataTestowaResponse() {
        }

        public DataTestowaResponse(System.DateTime data) {
            this.data = data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TestPolaczeniaWebService", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class TestPolaczeniaWebServiceRequest {

        public TestPolaczeniaWebServiceRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TestPolaczeniaWebServiceResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class TestPolaczeniaWebServiceResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.DateTime data;

        public TestPolaczeniaWebServiceResponse() {
        }

        public TestPolaczeniaWebServiceResponse(System.DateTime data) {
            this.data = data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaEWydanie", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaAktywacjaEWydanieRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;

        public AplikacjaAktywacjaEWydanieRequest() {
        }

        public AplikacjaAktywacjaEWydanieRequest(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            this.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaAktywacjaEWydanieResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaAktywacjaEWydanieResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;

        public AplikacjaAktywacjaEWydanieResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaRejestracja", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaRejestracjaRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;

        public AplikacjaRejestracjaRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaRejestracjaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaRejestracjaResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;

        public AplikacjaRejestracjaResponse() {
        }

        public AplikacjaRejestracjaResponse(KomunikatAktywacja komunikatAktywacja) {
            this.komunikatAktywacja = komunikatAktywacja;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaDeaktywacja", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaDeaktywacjaRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;

        public AplikacjaDeaktywacjaRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaDeaktywacjaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaDeaktywacjaResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;

        public AplikacjaDeaktywacjaResponse() {
        }

        public AplikacjaDeaktywacjaResponse(KomunikatAktywacja komunikatAktywacja) {
            this.komunikatAktywacja = komunikatAktywacja;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaWeryfikacja", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaWeryfikacjaRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;

        public AplikacjaWeryfikacjaRequest() {
        }

        public AplikacjaWeryfikacjaRequest(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo) {
            this.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AplikacjaWeryfikacjaResponse", WrapperNamespace="urn:s", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AplikacjaWeryfikacjaResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public KomunikatAktywacja komunikatAktywacja;

        public AplikacjaWeryfikacjaResponse() {
        }

        public AplikacjaWeryfikacjaResponse(KomunikatAktywacja komunikatAktywacja) {
            this.komunikatAktywacja = komunikatAktywacja;
        }
    }
}
