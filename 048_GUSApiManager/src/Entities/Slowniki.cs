namespace GUSApiManager.Entities
{
    /// <summary>
    /// A register entry given by its code and name.
    /// </summary>
    public class Pozycja
    {
        public string Kod { get; set; }

        public string Nazwa { get; set; }

        public override string ToString()
        {
            return Nazwa;
        }
    }

    public class Kraj : Pozycja { }

    public class Wojewodztwo : Pozycja { }

    public class Powiat : Pozycja { }

    public class Gmina : Pozycja { }

    public class Miejscowosc : Pozycja { }

    public class Poczta : Pozycja { }

    public class Ulica : Pozycja { }

    public class UrzadSkarbowy : Pozycja { }

    /// <summary>
    /// The subject's e-mail, phone and fax as the register gives them.
    /// </summary>
    public class DaneKontaktowe
    {
        public string AdresEmail { get; set; }

        public string NrTelefonu { get; set; }

        public string NrFaksu { get; set; }
    }
}
