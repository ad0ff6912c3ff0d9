using System;
using System.Configuration;
using System.Diagnostics;

namespace WpfHelper.HelpContentProviders
{
    /// <summary>
    /// Opens the online help in the browser. The help's address is the appSettings value
    /// "OnlineCentralHelpAddress"; without it no help is opened.
    /// </summary>
    public class OnlineCentralHelpContentProvider : IHelpContentProvider
    {
        private readonly int _applicationId;
        private readonly Version _applicationVersion;

        /// <summary>
        /// This is read when the instance is made. A value set later replaces it.
        /// </summary>
        public string BaseAddress { get; set; } = ConfigurationManager.AppSettings["OnlineCentralHelpAddress"];

        public OnlineCentralHelpContentProvider(int applicationId, Version applicationVersion)
        {
            _applicationId = applicationId;
            _applicationVersion = applicationVersion;
        }

        public string HelpAddress(string keyword)
        {
            if (string.IsNullOrEmpty(BaseAddress))
                return null;
            // "?" is appended, so BaseAddress must hold no query. For id 7, version 2.1 and
            // keyword "a b" it appends "?app=7&version=2.1&keyword=a%20b".
            return BaseAddress + "?app=" + _applicationId + "&version=" + _applicationVersion
                + (string.IsNullOrEmpty(keyword) ? string.Empty : "&keyword=" + Uri.EscapeDataString(keyword));
        }

        public void ShowHelp(string keyword)
        {
            string address = HelpAddress(keyword);
            // With no address set, nothing is opened and no error is raised.
            if (address != null)
                Process.Start(address);
        }
    }
}
