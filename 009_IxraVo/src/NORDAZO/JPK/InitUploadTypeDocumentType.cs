namespace NORDAZO.JPK
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    [System.CodeDom.Compiler.GeneratedCode("Xsd2Code", "3.4.0.32990")]
    public enum InitUploadTypeDocumentType
    {
        JPK = 0,
        JPKAH = 1,
    }
}
