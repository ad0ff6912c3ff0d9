using BazaKontrahentowProject.Enums;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Relacja widziana od strony jednego z jej podmiotów: drugi podmiot i kierunek relacji.
    /// </summary>
    public class KontrahentRelacjaExtended
    {
        public KontrahentRelacjaExtended(KontrahentRelacja relacjaPodstawowa, Kontrahent strona)
        {
            RelacjaPodstawowa = relacjaPodstawowa;
            // Matches by reference, or by Id when the references differ; Id 0 is excluded because
            // all unsaved contractors share it. Anything else counts as the second side. For
            // example, strona = Kontrahent2 gives KONTRAHENT2_KONTRAHENT1 with Kontrahent1 as the
            // other party.
            bool stronaJestPierwsza = relacjaPodstawowa.Kontrahent1 == strona || (strona != null && relacjaPodstawowa.IdKontrahent1 == strona.Id && strona.Id != 0);
            Kierunek = stronaJestPierwsza ? KierunkiRelacjiMiedzyKontrahentami.KONTRAHENT1_KONTRAHENT2 : KierunkiRelacjiMiedzyKontrahentami.KONTRAHENT2_KONTRAHENT1;
            Kontrahent = stronaJestPierwsza ? relacjaPodstawowa.Kontrahent2 : relacjaPodstawowa.Kontrahent1;
        }

        public KontrahentRelacja RelacjaPodstawowa { get; private set; }

        /// <summary>Drugi podmiot relacji.</summary>
        public Kontrahent Kontrahent { get; private set; }

        public KierunkiRelacjiMiedzyKontrahentami Kierunek { get; private set; }

        public RelacjeMiedzyKontrahentami Relacja { get { return RelacjaPodstawowa.Relacja; } }

        public bool IsDeleted { get { return RelacjaPodstawowa.IsDeleted; } }
    }
}
