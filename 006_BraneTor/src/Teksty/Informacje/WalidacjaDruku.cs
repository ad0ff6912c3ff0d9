/*
 * Holds one text, the Messages entry for a successful form validation.
 */
namespace BraneTor.Teksty.Informacje
{
    public static class WalidacjaDruku
    {
        public static string InformacjaPoprawnaWalidacja { get { return Messages.poprawnaWalidacja; } }
    }
}
