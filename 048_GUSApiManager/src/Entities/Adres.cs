namespace GUSApiManager.Entities
{
    /// <summary>
    /// An address of a subject, with the register's codes of its country, voivodeship, county and commune.
    /// </summary>
    public class Adres
    {
        public Ulica Ulica { get; set; }

        public string NumerNieruchomosci { get; set; }

        public string NumerLokalu { get; set; }

        public Miejscowosc Miejscowosc { get; set; }

        public string KodPocztowy { get; set; }

        /// <summary>
        /// The postal code as 00-000.
        /// </summary>
        public string KodPocztowyFormated
        {
            get { return KodPocztowy != null && KodPocztowy.Length == 5 ? KodPocztowy.Insert(2, "-") : KodPocztowy; }
        }

        public Poczta Poczta { get; set; }

        public Kraj Kraj { get; set; }

        public Wojewodztwo Wojewodztwo { get; set; }

        public Powiat Powiat { get; set; }

        public Gmina Gmina { get; set; }
    }
}
