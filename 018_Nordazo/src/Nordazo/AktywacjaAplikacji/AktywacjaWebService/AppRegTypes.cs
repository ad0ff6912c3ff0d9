namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class KomunikatAktywacja {
        public bool Status { get; set; }
        public string TrescKomunikatu { get; set; }
        public string SumaKontrolna { get; set; }
        public AktywacjaAplikacjiInfo AktywacjaAplikacjiInfo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class KomunikatKonto {
        public int RodzajKonta { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class LoginHaslo {
        public string Uzytkownik { get; set; }
        public string Haslo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class AktywacjaLicencjiDaneStruktura {
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class GetLicensesInput {
        public int idApp { get; set; }
        public int accountId { get; set; }
        public string activationKey { get; set; }
        public System.DateTime dateTo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class LicensesList {
        public bool Status { get; set; }
        public string Message { get; set; }
        public License[] List { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class License {
        public int IdAccess { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime ExpirationDate { get; set; }
        public bool IsAvaiable { get; set; }
        public string AccessStatus { get; set; }
        
        /// <summary>Chosen in the licence list of the activation window; not sent.</summary>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSelected { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class KomunikatAsystent {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class KomunikatStatus {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class AktywacjaAsystentInfo {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class WyswietlDaneLogowania {
    }
}
