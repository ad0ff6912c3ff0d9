// Hidden-string holders of this assembly (missing): every getter returns a placeholder made from its name or id, nothing is decoded.
using System.Runtime.CompilerServices;

namespace WzoryDrukowMechanizmy
{
    public static class EvratraMechanizmyUstawieniaProgramu
    {
        public static class RMLanguage
        {
            public static object GetMessage(int id)
            {
                return "#" + id;
            }
        }
    }
}

namespace WzoryDrukowMechanizmy.TekstyWlasne
{
    public sealed class TekstyWlasne
    {
        public static TekstyWlasne Instancja { get; } = new TekstyWlasne();

        private static string Tekst([CallerMemberName] string nazwa = null)
        {
            return "#" + nazwa;
        }

        public string BladBrakPliku => Tekst();
        public string BladPodpisanieAssembly => Tekst();
        public string BladPobranieStrongName => Tekst();
        public string ErrorDownloadingFileGeneral => Tekst();
        public string BladPorownaniaDokumentow => Tekst();
        public string BladBrakPosrednioUzytychDokumentow => Tekst();
        public string BladKryptograficznejReprezentacjiDokumentu => Tekst();
        public string OpenFileDialogError => Tekst();
        public string Dni => Tekst();
        public string Dzien => Tekst();
        public string Separator2 => Tekst();
        public string LicencjaKonczyPrzedZaloguj => Tekst();
        public string LicencjaKonczyPrzedZalogujCzasWarunek => Tekst();
    }
}
