namespace WzoryDrukowWebService.DrukiWebService
{
    /// <summary>
    /// The fill-in examples of a form version (PobierzPrzykladyWypelnien), whose members the generated type leaves out:
    /// the answer's status and message and the examples.
    /// </summary>
    public partial class PrzykladyWypelnien
    {
        public bool Status { get; set; }

        public string Komunikat { get; set; }

        public PrzykladWypelnienia[] Przyklady { get; set; }
    }

    /// <summary>
    /// One fill-in example: its name and the address of the filled form.
    /// </summary>
    public partial class PrzykladWypelnienia
    {
        public string Nazwa { get; set; }

        public string Adres { get; set; }

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
