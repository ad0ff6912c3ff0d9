using System;

namespace Nordazo.InternetConnection.Interfaces
{
    /// <summary>
    /// Interface for an observer of internet connection errors.
    /// </summary>
    public interface IInternetConnectionStatusObserver
    {
        /// <summary>
        /// Notifies observer about an connection error that has occurred.
        /// </summary>
        void ConnectionErrorHasOccurred(Uri address);

        /// <summary>
        /// Notifies the observer about internet connection returning working state.
        /// </summary>
        void ConnectionWorksOK(Uri address);
    }
}
