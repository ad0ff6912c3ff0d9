using System.Linq;

namespace Nordazo.InternetConnection.Interfaces
{
    /// <summary>
    /// Interface for supplier of internet connection status.
    /// </summary>
    public interface IInternetConnectionStatusSupplier
    {
        /// <summary>
        /// Subscribes given observer to notifications about connection problems.
        /// </summary>
        /// <param name="observer">Observer that connects and will receive future notifications about connection status.</param>
        void Subscribe(IInternetConnectionStatusObserver observer);

        /// <summary>
        /// Removes given observer from subscribed observers of this supplier and thus ending it's subscription for connection status notifications.
        /// </summary>
        /// <param name="observer">Observer to remove from subscription.</param>
        void UnSubscribe(IInternetConnectionStatusObserver observer);
    }
}
