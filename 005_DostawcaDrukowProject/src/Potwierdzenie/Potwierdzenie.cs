namespace DostawcaDrukowProject.Potwierdzenie {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    public enum ItemChoiceType {
        
        /// <remarks/>
        NIP1,
        
        /// <remarks/>
        NumerIdentyfikacyjny,
        
        /// <remarks/>
        PESEL1,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    public enum Item1ChoiceType {
        
        /// <remarks/>
        NIP2,
        
        /// <remarks/>
        PESEL2,
    }
}
