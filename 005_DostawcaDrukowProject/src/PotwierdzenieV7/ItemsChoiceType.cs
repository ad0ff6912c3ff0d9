namespace PotwierdzenieV7 {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.23225")]
    [System.SerializableAttribute()]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        KwartalCD,
        
        /// <remarks/>
        MiesiacCD,
        
        /// <remarks/>
        MiesiacCE,
        
        /// <remarks/>
        OkresInny,
        
        /// <remarks/>
        RokCD,
        
        /// <remarks/>
        RokCE,
    }
}
