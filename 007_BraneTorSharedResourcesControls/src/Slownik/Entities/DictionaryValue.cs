/*
 * A plain data holder whose constructor sets Kod, Wartosc and DodatkowyOpis to empty strings,
 * while WartoscUzytkownika starts as null.
 */
namespace BraneTorSharedResources.Controls.Slownik.Entities
{
    public class DictionaryValue
    {
        public string Kod { get; set; }
        public string Wartosc { get; set; }
        public string DodatkowyOpis { get; set; }
        public string WartoscUzytkownika { get; set; }

        public DictionaryValue()
        {
            Kod = string.Empty;
            Wartosc = string.Empty;
            DodatkowyOpis = string.Empty;
        }
    }
}
