namespace BraneTor.SlownikiWebService {
    using System.Xml.Serialization;
    
    
    /// <summary>The service's answer for one dictionary: its status, message and data.</summary>
    [System.Serializable]
    [SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
    public class DictionaryInfo {
        
        public bool Status { get; set; }
        
        public string Message { get; set; }
        
        [SoapElement("DictionaryInfo")]
        public DictionaryData DictionaryInfo1 { get; set; }
    }
    
    /// <summary>One dictionary as the service sends it.</summary>
    [System.Serializable]
    [SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
    public class DictionaryData {
        
        public int DictionaryId { get; set; }
        
        public string DictionaryName { get; set; }
        
        public string DictionaryType { get; set; }
        
        public string HeaderName { get; set; }
        
        public int Version { get; set; }
        
        public DictionaryValue[] Values { get; set; }
    }
    
    /// <summary>One key and value of a dictionary as the service sends it.</summary>
    [System.Serializable]
    [SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
    public class DictionaryValue {
        
        public string Key { get; set; }
        
        public string Value { get; set; }
    }
    
    /// <summary>The service's answer for several dictionaries.</summary>
    [System.Serializable]
    [SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
    public class DictionariesInfo {
        
        public bool Status { get; set; }
        
        public string Message { get; set; }
        
        [SoapElement("DictionariesInfo")]
        public DictionaryInfo[] DictionariesInfo1 { get; set; }
    }
    
    /// <summary>The versions of the dictionaries the service holds.</summary>
    [System.Serializable]
    [SoapType(Namespace="http://ws.example/soap/DrukiSlowniki")]
    public class DictionariesUpdateInfo {
        
        public DictionaryVersionInfo[] UpdateInfo { get; set; }
    }
}
