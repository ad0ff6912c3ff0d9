namespace GUSApiManager.Entities
{
    /// <summary>
    /// One subject found in the register.
    /// </summary>
    public class Data
    {
        public string Nazwa { get; set; }

        public string NazwaSkrocona { get; set; }

        /// <summary>
        /// Identifiers are kept as text, so leading zeros stay.
        /// </summary>
        public string Nip { get; set; }

        public string Regon { get; set; }

        public string Krs { get; set; }

        public string Pesel { get; set; }

        public string Imie1 { get; set; }

        public string Imie2 { get; set; }

        /// <summary>
        /// Null means the value was not given; false and true are both definite answers.
        /// </summary>
        public bool? OsobaFizyczna { get; set; }

        public Adres SiedzibaAdres { get; set; }

        public Adres KorespondencjaAdres { get; set; }

        public UrzadSkarbowy UrzadSkarbowy { get; set; }

        public DaneKontaktowe DaneKontaktowe { get; set; }
    }
}
