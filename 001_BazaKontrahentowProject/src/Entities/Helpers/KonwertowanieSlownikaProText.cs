using StatusOperacji;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// The conversion of the contractor database to the new dictionaries (purchase and sales categories, services) that
    /// the main window runs once those dictionaries are in the database. The contractors' entities hold no value of these
    /// dictionaries, so the converter finds nothing to rewrite and succeeds.
    /// </summary>
    public sealed class KonwertowanieSlownikaProText
    {
        public static KonwertowanieSlownikaProText Instance { get; } = new KonwertowanieSlownikaProText();

        private KonwertowanieSlownikaProText()
        {
        }

        public Konwerter UtworzKonwerter()
        {
            return new Konwerter();
        }

        public class Konwerter
        {
            public Status RobTo()
            {
                return new Status(true);
            }
        }
    }
}
