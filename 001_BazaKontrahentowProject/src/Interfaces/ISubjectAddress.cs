namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Main and correspondence address of a subject. Voivodeship, municipality and country are each
    /// held both as a plain value and as a dictionary entry, so a change to one may also need the
    /// other.
    /// </summary>
    public interface ISubjectAddress
    {

        /// <summary>
        /// Ulica [Kod Pocztowy].
        /// </summary>
        string Ulica { get; set; }

        /// <summary>
        /// Ulica korespondencja.
        /// </summary>
        string UlicaKorespondencja { get; set; }

        // Wojewodztwo
        Entities.DictionaryValue WojewodztwoSlownik { get; set; }

        /// <summary>
        /// Województwo [Kod województwa]
        /// </summary>
        Enums.Wojewodztwa Wojewodztwo { get; set; }

        // Wojewodztwo Korespondencja
        Entities.DictionaryValue WojewodztwoKorespondencjaSlownik { get; set; }

        /// <summary>
        /// Województwo korespondencja [Kod województwa]
        /// </summary>
        Enums.Wojewodztwa WojewodztwoKorespondencja { get; set; }

        /// <summary>
        /// Numer domu [Kod Pocztowy].
        /// </summary>
        string NumerDomu { get; set; }

        /// <summary>
        /// Numer domu korespondencja.
        /// </summary>
        string NumerDomuKorespondencja { get; set; }

        /// <summary>
        /// Numer mieszkania [Kod Pocztowy].
        /// </summary>
        string NumerMieszkania { get; set; }

        /// <summary>
        /// Numer mieszkania korespondencja.
        /// </summary>
        string NumerMieszkaniaKorespondencja { get; set; }

        /// <summary>
        /// Kod pocztowy.
        /// </summary>
        string KodPocztowy { get; set; }

        /// <summary>
        /// Kod pocztowy korespondencyjny.
        /// </summary>
        string KodPocztowyKorespondencja { get; set; }

        /// <summary>
        /// Poczta.
        /// </summary>
        string Poczta { get; set; }

        /// <summary>
        /// Poczta korespondencja
        /// </summary>
        string PocztaKorespondencja { get; set; }

        /// <summary>
        /// Nazwa powiatu.
        /// </summary>
        string Powiat { get; set; }

        /// <summary>
        /// Nazwa powiatu korespondencja.
        /// </summary>
        string PowiatKorespondencja { get; set; }

        /// <summary>
        /// Miejscowość (Nazwa gminy) [Kod terytorialny].
        /// </summary>
        string Miejscowosc { get; set; }

        /// <summary>
        /// Miejscowość korespondencja.
        /// </summary>
        string MiejscowoscKorespondencja { get; set; }

        /// <summary>
        /// Gmina.
        /// </summary>
        string Gmina { get; set; }

        // Gmina
        Entities.DictionaryValue GminaSlownik { get; set; }

        /// <summary>
        /// Gmina korespondencyjna.
        /// </summary>
        string GminaKorespondencja { get; set; }

        // Gmina Korespondencja
        Entities.DictionaryValue GminaKorespondencjaSlownik { get; set; }

        /// <summary>
        /// Kraj.
        /// </summary>
        Enums.Kraje Kraj { get; set; }

        // Kraj
        Entities.DictionaryValue KrajSlownik { get; set; }

        /// <summary>
        /// Kraj korespondencja.
        /// </summary>
        Enums.Kraje KrajKorespondencja { get; set; }


        // Kraj Korespondencja
        Entities.DictionaryValue KrajKorespondencjaSlownik { get; set; }
    }
}
