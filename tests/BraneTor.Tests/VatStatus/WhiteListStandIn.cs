using System;
using WhiteListApiStub;

namespace BraneTor.Tests.VatStatus
{
    /// <summary>
    /// Starts the white-list API stand-in once per test run on a free port of 127.0.0.1 and points
    /// 002's address settings at it.
    /// </summary>
    public static class WhiteListStandIn
    {
        private static readonly Lazy<WhiteListApi> api = new Lazy<WhiteListApi>(() =>
        {
            var started = new WhiteListApi();
            CheckingVatStatus.Properties.Settings.Default["WykazPodatnikowVatSerwerApi"] = started.Address;
            CheckingVatStatus.Properties.Settings.Default["PlikPlaskiSerwer"] = started.FlatFilesAddress;
            return started;
        });

        public static WhiteListApi Api { get { return api.Value; } }
    }
}
