namespace Nordazo.AktywacjaAplikacji
{
    using System.Windows.Threading;
    using Nordazo.AktywacjaAplikacji.AktywacjaWebService;

    public delegate void DelegateCheckActivationFinished(KomunikatAktywacja status);

    /// <summary>
    /// Receives the result of the background online licence check (SprawdzPrawidlowoscAktywacjiOnLine)
    /// on its own dispatcher thread.
    /// </summary>
    public interface IActivationProcessWatcher
    {
        Dispatcher Dispatcher { get; }

        void OnCheckActivationFinished(KomunikatAktywacja status);
    }
}
