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
        internal static KluczLokalizacja Użytkownik_OknoBazaKontrahentow_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Użytkownik\Okno Baza kontrahentów");

        //klucz do okna "Historia zapytań edeklaracje"
        internal static KluczLokalizacja Użytkownik_OknoHistoriaZapytaniaEDeklaracje_Klucz => new(Sciezki.SciezkaUzytkownika, @"Okno Historia zapytania");

        internal static KluczLokalizacja Użytkownik_OknoDruki_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Użytkownik\Okno Główne");

        //klucz do okna Zestawienie Liczby miesięczne
        internal static KluczLokalizacja Użytkownik_OknoZestawienieLiczbyMiesieczne_Klucz => new(Sciezki.SciezkaUzytkownika, @"Okno Zestawienie Liczby miesieczne");

        /// <summary>
        /// Changing a path here makes the window use a different key, so settings saved under the
        /// old path are no longer picked up.
        /// </summary>
        internal static KluczLokalizacja Użytkownik_Okno_Z_Drzewkiem_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Okno z drzewkiem");

        //klucz do Panelu Rejestru
        internal static KluczLokalizacja Użytkownik_DebugPanel_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Użytkownik\DebugPanel");

        //klucz do Panelu Synchronizacji
        internal static KluczLokalizacja Użytkownik_SynchronizationPanel_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Użytkownik\SynchronizationPanel");

        //klucze do skanerów i drukowanki
        internal static KluczLokalizacja Użytkownik_SkaneryDrukowanka_Lokalizacja => new(Sciezki.SciezkaUzytkownika, @"Okno Skanery i drukowanka");

        // Keys of ObslugaRejestru's values, under hidden names: each gives a placeholder name made from its own.
        internal static KluczLokalizacja AvkU2qaZTY() => new(Sciezki.SciezkaUzytkownika, "#AvkU2qaZTY");
        internal static KluczLokalizacja FuSUeOPE82() => new(Sciezki.SciezkaUzytkownika, "#FuSUeOPE82");
        internal static KluczLokalizacja OC8U7qrDE5() => new(Sciezki.SciezkaUzytkownika, "#OC8U7qrDE5");
        internal static KluczLokalizacja R6tUwvWBMG() => new(Sciezki.SciezkaUzytkownika, "#R6tUwvWBMG");
        internal static KluczLokalizacja bLyUvIAf3i() => new(Sciezki.SciezkaUzytkownika, "#bLyUvIAf3i");
        internal static KluczLokalizacja W7vUVMFg8l() => new(Sciezki.SciezkaUzytkownika, "#W7vUVMFg8l");
        internal static KluczLokalizacja BPxU6qlyI0() => new(Sciezki.SciezkaUzytkownika, "#BPxU6qlyI0");
        internal static KluczLokalizacja GBgUS1ATue() => new(Sciezki.SciezkaUzytkownika, "#GBgUS1ATue");
    }
}
