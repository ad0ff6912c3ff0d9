using System;
using FormsServiceStub;

namespace BraneTor.Tests.FormsWebService
{
    /// <summary>
    /// Starts the forms service stand-in once per test run on a free port of 127.0.0.1 and points
    /// the proxy's address setting at it, before DrukiWebServiceConnectionProxy.Instance is built.
    /// </summary>
    public static class FormsServiceStandIn
    {
        private static readonly Lazy<FormsService> service = new Lazy<FormsService>(() =>
        {
            var started = new FormsService();
            WzoryDrukowWebService.Properties.Settings.Default["NordazoDrukiAddress"] = started.Address;
            return started;
        });

        public static FormsService Service { get { return service.Value; } }
    }
}
