namespace BraneTor.Teksty.Ostrzezenia
{
    /// <summary>
    /// Warnings of the update window (their resource is not in the sources; the text follows the name). The database's
    /// name and a full stop follow it.
    /// </summary>
    public abstract class ProgramAktualizacja
    {
        public static string OstrzezenieAktualizacjaPosiadaszStarasBazeZMagazynem => "Nowa wersja programu zaktualizuje bazę danych. Posiadasz starą wersję bazy na serwerze: ";
    }
}
