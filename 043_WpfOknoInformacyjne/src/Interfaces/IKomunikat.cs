using WpfOknoInformacyjne.Enums;

namespace WpfOknoInformacyjne.Interfaces
{
    /// <summary>
    /// A notice that the information window shows.
    /// </summary>
    public interface IKomunikat
    {
        int Id { get; }

        string OknoTytul { get; }

        string Tresc { get; }

        string Url { get; }

        int OknoSzerokosc { get; }

        int OknoWysokosc { get; }

        /// <summary>Seconds before the window appears.</summary>
        int CzasStart { get; }

        /// <summary>Seconds after which the window closes itself; 0 keeps it open.</summary>
        int CzasTrwania { get; }

        Pozycja OknoPozycjaEnum { get; }

        ZrodloTresci ZrodloTresciEnum { get; }
    }
}
