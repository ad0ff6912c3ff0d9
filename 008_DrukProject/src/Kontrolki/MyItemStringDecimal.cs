/*
 * Holds a display text, a decimal value and a group string, and turns into just its text wherever
 * it is converted to a string.
 */
namespace DrukProject.Kontrolki
{
    public class MyItemStringDecimal
    {
        public string Tekst { get; set; }
        public decimal Wartosc { get; set; }
        public string Grupa { get; set; }

        public MyItemStringDecimal()
        {
            // Grupa is not set here, so it stays null until assigned.
            this.Tekst = string.Empty;
            this.Wartosc = 0.0M;
        }

        /// <summary>
        /// Wartosc and Grupa are left out, so only Tekst shows.
        /// </summary>
        public override string ToString()
        {
            return this.Tekst;
        }
    }
}
