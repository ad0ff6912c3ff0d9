namespace IxraVo.eDeklaracjeWebService
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "https://bramka.e-deklaracje.mf.gov.pl/xsd")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
    public enum requestUPOLanguage
    {
        de = 0,
        en = 1,
        pl = 2,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "https://bramka.e-deklaracje.mf.gov.pl/xsd")]
    public enum sendUnsignDocumentLanguage
    {
        de = 0,
        en = 1,
        pl = 2,
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "https://bramka.e-deklaracje.mf.gov.pl/xsd")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
    public enum sendUnsignDocumentSignatureType
    {
        PIT = 0,
        MPO = 1,
    }
}
