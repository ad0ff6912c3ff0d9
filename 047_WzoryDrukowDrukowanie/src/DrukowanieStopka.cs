namespace WzoryDrukowDrukowanie
{
    /// <summary>
    /// The footer printed on every page. The licence decides it: a copy without an active commercial licence
    /// always prints the program's footer (a free activation its own line); only with an active commercial licence
    /// do the settings leave it out (the footer switched off, or no program information to print).
    /// </summary>
    public static class DrukowanieStopka
    {
        private const string StopkaKomercyjna = "Wydrukowano z programu {0}";

        private const string StopkaDarmowa = "Wydrukowano z darmowej wersji programu {0}";

        private const string StopkaBezLicencji = "Wydrukowano z programu {0} bez aktywnej licencji";

        public static string DrukStopkaTresc(bool drukujInformacjaNordazo, bool czyWylaczoneDrukowanieStopki, bool rodzajAktywacjiDarmowy, bool aplikacjaJestKomercyjnaAktywna, string assemblyProdukt)
        {
            if (aplikacjaJestKomercyjnaAktywna)
            {
                return drukujInformacjaNordazo && !czyWylaczoneDrukowanieStopki
                    ? string.Format(StopkaKomercyjna, assemblyProdukt)
                    : string.Empty;
            }

            return string.Format(rodzajAktywacjiDarmowy ? StopkaDarmowa : StopkaBezLicencji, assemblyProdukt);
        }
    }
}
