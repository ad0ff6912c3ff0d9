namespace PotwierdzenieV7
{
    /// <summary>
    /// The official receipt (UPO) of the e-Deklaracje gateway, schema version 7: the fields the UPO provider reads into it.
    /// </summary>
    public class Potwierdzenie
    {
        public string NazwaPodmiotuPrzyjmujacego { get; set; }
        public string NumerReferencyjny { get; set; }
        public string SkrotDokumentu { get; set; }
        public string SkrotZlozonejStruktury { get; set; }
        public string NazwaStrukturyLogicznej { get; set; }
        public string KodFormularza { get; set; }
        public string wersjaSchemy { get; set; }
        public System.DateTime DataWplyniecia { get; set; }
        public string StempelCzasu { get; set; }
        public string KodUrzedu { get; set; }
        public bool Przyjeto { get; set; }
        public string[] Blad { get; set; }
        public sbyte CelZlozenia { get; set; }
    }
}
