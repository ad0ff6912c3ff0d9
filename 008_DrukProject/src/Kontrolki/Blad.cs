/*
 * Pairs an error code from KodyBledow with its message text in one value-type record.
 */
namespace DrukProject.Kontrolki

{
    public struct Blad
    {
        public DrukProject.Enums.KodyBledow Kod { get; set; }
        public string Tresc { get; set; }
        public Blad(DrukProject.Enums.KodyBledow kod, string tresc)
        {
            Kod = kod;
            Tresc = tresc;
        }
    }
}
