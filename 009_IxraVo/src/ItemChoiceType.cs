namespace IxraVo
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.450")]
    [System.Xml.Serialization.XmlType(Namespace = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        NIP = 0,
        PESEL = 1,
    }
}
