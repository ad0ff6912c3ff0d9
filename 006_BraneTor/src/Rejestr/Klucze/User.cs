namespace BraneTor.Rejestr.Klucze
{
    using Nordazo.WindowsRegistryHandler;
    /// <summary>
    /// Each property builds a new KluczLokalizacja on every read; nothing is cached. Paths with the
    /// Użytkownik prefix sit one level deeper than the rest.
    /// </summary>
    public abstract class User
    {
        //klucz do okna "Baza kontrahentów"
        internal static KluczLokalizacja Użytkownik_OknoBazaKontrahentow_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Użytkownik\Okno Baza kontrahentów");

        //klucz do okna "Historia zapytań edeklaracje"
        internal static KluczLokalizacja Użytkownik_OknoHistoriaZapytaniaEDeklaracje_Klucz => new(Sciezki.ŁąkaPełnaObrazu, @"Okno Historia zapytania");

        internal static KluczLokalizacja Użytkownik_OknoDruki_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Użytkownik\Okno Główne");

        //klucz do okna Zestawienie Liczby miesięczne
        internal static KluczLokalizacja Użytkownik_OknoZestawienieLiczbyMiesieczne_Klucz => new(Sciezki.ŁąkaPełnaObrazu, @"Okno Zestawienie Liczby miesieczne");

        /// <summary>
        /// Changing a path here makes the window use a different key, so settings saved under the
        /// old path are no longer picked up.
        /// </summary>
        internal static KluczLokalizacja Użytkownik_Okno_Z_Drzewkiem_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Okno z drzewkiem");

        //klucz do Panelu Rejestru
        internal static KluczLokalizacja Użytkownik_DebugPanel_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Użytkownik\DebugPanel");

        //klucz do Panelu Synchronizacji
        internal static KluczLokalizacja Użytkownik_SynchronizationPanel_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Użytkownik\SynchronizationPanel");

        //klucze do skanerów i drukowanki
        internal static KluczLokalizacja Użytkownik_SkaneryDrukowanka_Lokalizacja => new(Sciezki.ŁąkaPełnaObrazu, @"Okno Skanery i drukowanka");
    }
}
