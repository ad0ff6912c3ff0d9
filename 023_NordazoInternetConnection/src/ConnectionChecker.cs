/*
 * Checks whether a web address can be reached and reports the result as a Status. It first runs
 * the shared ProxyHelper check and then opens a stream with WebClient. ConnectionChecker is a
 * lazily created singleton that also keeps a list of observers. A check that gets far enough to
 * build a Uri tells each observer whether the connection worked. OpenLinkAddress runs
 * CheckConnection first and then hands the address to the operating system to open.
 */
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ConfigurableProxy;
using Nordazo.InternetConnection.Interfaces;
using ExceptionExtensionProject;

namespace Nordazo.InternetConnection
{
    #region Observered information
    public class ConnectionChecker : IInternetConnectionStatusSupplier
    {
        /// <summary>
        /// Marked volatile so a thread that reads it outside the lock sees either null or a fully
        /// constructed instance.
        /// </summary>
        private static volatile ConnectionChecker _instance;
        private static object _syncObject = new object();
        private List<IInternetConnectionStatusObserver> _observers = new List<IInternetConnectionStatusObserver>();
        public static ConnectionChecker Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This check skips the lock once the instance exists. The second check inside the
                // lock stops two threads that both saw null from each creating an instance.
                if (_instance == null)
                {
                    lock (_syncObject)
                    {
                        if (_instance == null)
                        {
                            _instance = new ConnectionChecker();
                        }
                    }
                }
                return _instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<Status> CheckConnectionAsync(string address)
        {
            // The status starts as a failure. If the proxy check returns false, no exception
            // occurs and this failed status with no message is returned, and observers still get a
            // failure because uri is set.
            var status = new Status(success: false);
            bool notify = true;

            Uri uri = null;

            try
            {
                // Null or malformed input throws here, before uri is assigned, so uri stays null
                // and no observer is notified for it.
                uri = new Uri(address);

                ProxyHelper proxy = ProxyHelper.Instance;
                // Authentication is set up for this address before the proxy check and the
                // download.
                proxy.SetupAddressAuthentication(uri);
                if (proxy.CheckConnectionThroughProxy(uri))
                {
                    using (var client = new WebClient())
                    {
                        // Only opening the stream matters. Nothing is read, and success means the
                        // open completed without throwing.
                        using (var stream = await client.OpenReadTaskAsync(address))
                        {
                            status.Success = true;
                            status.Message = string.Empty;
                        }
                    }
                }
            }
            catch (UriFormatException ex)
            {
                status.Success = false;
                status.Message = ex.Message;
                status.Details = ex.ErrorInfo();
                // A malformed address is a caller error, not a connection result, so observers are
                // not told about it.
                notify = false;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = ex.Message;
                status.Details = ex.ErrorInfo();
            }

            if (notify && uri != null)
            {
                NotifyObservers(uri, status.Success);
            }
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status CheckConnection(string address)
        {
            var status = new Status(success: false);
            bool notify = true;

            Uri uri = null;

            try
            {
                uri = new Uri(address);

                ProxyHelper proxy = ProxyHelper.Instance;
                proxy.SetupAddressAuthentication(uri);
                if (proxy.CheckConnectionThroughProxy(uri))
                {
                    using (var client = new WebClient())
                    {
                        using (var stream = client.OpenRead(address))
                        {
                            status.Success = true;
                            status.Message = string.Empty;
                        }
                    }
                }
            }
            catch (UriFormatException ex)
            {
                status.Success = false;
                status.Message = ex.Message;
                status.Details = ex.ErrorInfo();
                notify = false;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = ex.Message;
                status.Details = ex.ErrorInfo();
            }

            if (notify && uri != null)
            {
                NotifyObservers(uri, status.Success);
            }
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status OpenLinkAddress(string address)
        {
            var status = new Status(success: false);
            Uri uri = null;
            bool notify = true;

            // An empty or whitespace address counts as success without checking or opening
            // anything.
            if (string.IsNullOrWhiteSpace(address))
            {
                status.Success = true;
                status.Message = string.Empty;
                status.Details = string.Empty;
                return status;
            }
            var checkStatus = CheckConnection(address);
            if (checkStatus.Success || address.ToLower().Contains("http"))
            {
                try
                {
                    uri = new Uri(address);

                    // Opens the address with whatever the system associates with it, such as the
                    // default browser for a web URL.
                    Process.Start(new ProcessStartInfo(address));

                    status.Success = true;
                    status.Message = string.Empty;
                    status.Details = string.Empty;

                    NotifyObservers(uri, status.Success);
                    return status;
                }
                catch (Exception ex)
                {
                    if (ex is UriFormatException)
                    {
                        notify = false;
                    }

                    // When an address containing "http" fails here, the exception is rethrown to
                    // the caller instead of being turned into a Status, and observers are not
                    // notified.
                    if (address.ToLower().Contains("http"))
                    {
                        throw;
                    }

                    status.Success = false;
                    status.Message = ex.Message;
                    status.Details = ex.ErrorInfo();

                    if (notify && uri != null)
                    {
                        NotifyObservers(uri, status.Success);
                    }
                    return status;
                }
            }
            else
            {
                // An unreachable non-http address returns the check's message and details.
                // Observers were already notified by CheckConnection.
                status.Success = false;
                status.Message = checkStatus.Message;
                status.Details = checkStatus.Details;
                return status;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyObservers(Uri url, bool success)
        {
            // Every subscribed observer gets the same callback, in subscription order.
            if (success)
                _observers.ForEach((x) => x.ConnectionWorksOK(url));
            else
                _observers.ForEach((x) => x.ConnectionErrorHasOccurred(url));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Subscribe(IInternetConnectionStatusObserver observer)
        {
            // The Contains test keeps an observer from being added twice, so it is called once per
            // notification.
            if (_observers.Contains(observer) == false)
            {
                _observers.Add(observer);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnSubscribe(IInternetConnectionStatusObserver observer)
        {
            // Unsubscribing an observer that was never added does nothing.
            if (_observers.Contains(observer) == true)
            {
                _observers.Remove(observer);
            }
        }
    }
    #endregion
}
