namespace Nordazo.AktywacjaAplikacji.Texts
{
    /// <summary>
    /// Window texts of the activation reminders.
    /// </summary>
    public abstract class Window
    {
        public static string AktywacjaNastapilKoniecCzasu => "Okres aktywacji aplikacji dobiega końca.";
    }
}
