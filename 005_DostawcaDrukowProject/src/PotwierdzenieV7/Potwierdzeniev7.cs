namespace PotwierdzenieV7 {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.23225")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.23225")]
    [System.SerializableAttribute()]
    public enum Item1ChoiceType {
        
        /// <remarks/>
        NIP2,
        
        /// <remarks/>
        PESEL2,
    }
}
