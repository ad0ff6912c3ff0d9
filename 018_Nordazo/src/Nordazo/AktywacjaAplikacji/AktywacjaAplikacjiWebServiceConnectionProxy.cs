/*
 * Builds, once per process, the address and binding used to reach the activation web service, and
 * hands out clients set up with them. On first access to Instance, the constructor reads an
 * address from an embedded XML resource found by name; if that resource is absent, it uses a
 * settings value. The binding is then built from that address, so its security mode depends on the
 * address having been loaded first. GetClient falls back to the client's parameterless constructor
 * when no address is known or construction throws. Every step swallows its exceptions, so a
 * failure leaves a field null or empty instead of throwing.
 */
#pragma warning disable 1591

namespace Nordazo.AktywacjaAplikacji {
    using System;
    using System.ServiceModel;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Xml;
    
    
    public class AktywacjaAplikacjiWebServiceConnectionProxy {
        
        /// <summary>
        /// Stays null when neither the resource nor the setting yields a usable address; GetClient
        /// then ignores binding and uses the parameterless client constructor.
        /// </summary>
        private System.ServiceModel.EndpointAddress endpointAddress;
        
        private System.ServiceModel.BasicHttpBinding binding;
        
        /// <summary>
        /// Marked volatile so the unlocked first check in Instance cannot see a reference to an
        /// object whose constructor has not finished.
        /// </summary>
        private static volatile AktywacjaAplikacjiWebServiceConnectionProxy instance;

        [System.Diagnostics.DebuggerNonUserCode]
        public static AktywacjaAplikacjiWebServiceConnectionProxy Instance {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating one.
                if (instance == null) 
                {
                    lock (syncRoot) 
                    {
                        if (instance == null) 
                        {
                            instance = new AktywacjaAplikacjiWebServiceConnectionProxy();
                        }
                    }
                }
                return instance;
            }
        }
        
        private static readonly object syncRoot = new object();
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private AktywacjaAplikacjiWebServiceConnectionProxy() {
            // Must run before CreateBinding, which reads endpointAddress to choose the security
            // mode.
            this.LoadEndpointAddress();
            this.CreateBinding();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadEndpointAddress() {
            // A malformed address makes the EndpointAddress constructor throw; the empty catch
            // leaves endpointAddress null.
            try {
                System.IO.Stream configStream = this.GetResourceStream("endPointAdress");
                // The settings value is used only when the resource is missing; a resource that
                // exists but holds no address leaves endpointAddress null.
                if ((configStream != null)) 
                {
                    string endPoint = this.ReadEndpointAddress(configStream);
                    if ((string.IsNullOrEmpty(endPoint) == false)) 
                    {
                        this.endpointAddress = new EndpointAddress(endPoint);
                    }
                }
                else if (string.IsNullOrEmpty(Properties.Settings.Default.AppRegAddress) == false)
                {
                    this.endpointAddress = new EndpointAddress(Properties.Settings.Default.AppRegAddress);
                }
            }
            catch {
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateBinding() {
            try {
                this.binding = new BasicHttpBinding();
                // Both limits are raised from the WCF default of 65536 bytes to 1000 times that,
                // so responses up to 65,536,000 bytes are accepted; in buffered mode the buffer
                // size may not exceed the received-message size.
                this.binding.MaxBufferSize = 65536000;
                this.binding.MaxReceivedMessageSize = 65536000;
                // Transport mode requires an https address; a plain http address (a local
                // stand-in) gets no transport security.
                this.binding.Security.Mode = this.endpointAddress != null && this.endpointAddress.Uri.Scheme == Uri.UriSchemeHttp ? BasicHttpSecurityMode.None : BasicHttpSecurityMode.Transport;
            }
            catch {
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Nordazo.AktywacjaAplikacji.AktywacjaWebService.AppRegPortTypeClient GetClient() {
            try {
                // Each call builds a new client, so callers get separate instances.
                if ((endpointAddress != null)) 
                {
                    return new Nordazo.AktywacjaAplikacji.AktywacjaWebService.AppRegPortTypeClient(binding, endpointAddress);
                }
                else 
                {
                    return new Nordazo.AktywacjaAplikacji.AktywacjaWebService.AppRegPortTypeClient();
                }
            }
            catch {
                // Any failure building the configured client also falls back to the parameterless
                // constructor.
                return new Nordazo.AktywacjaAplikacji.AktywacjaWebService.AppRegPortTypeClient();
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IO.Stream GetResourceStream(string fileName) {
            try {
                System.IO.Stream stream = null;
                // The finder carries the resource name and assembly that its MatchesResourceName
                // predicate compares against.
                var finder = new ResourceFinder();
                finder.resourceName = fileName;
                finder.assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Looks for an exact full name; for an assembly named Foo and the name
                // endPointAdress, only "Foo.endPointAdress" matches. FirstOrDefault yields null
                // when none does.
                var resourceName = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.AsEnumerable(finder.assembly.GetManifestResourceNames()), finder.MatchesResourceName);
                
                if ((resourceName != null)) 
                {
                    stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                }
                return stream;
            }
            catch {
            }
            // Reached only when an exception was swallowed above.
            return null;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReadEndpointAddress(System.IO.Stream stream) {
            try {
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the
                // document references.
                document.XmlResolver = null;
                document.Load(stream);
                stream.Flush();
                stream.Position = 0;
                System.Collections.IEnumerator clientEnumerator = ((System.Xml.XmlNodeList)(document.GetElementsByTagName("client"))).GetEnumerator();
                try {
                    for (
                    ; clientEnumerator.MoveNext(); 
                    ) {
                        IEnumerator attributeEnumerator = ((System.Xml.XmlNamedNodeMap)(((System.Xml.XmlNode)(clientEnumerator.Current)).Attributes)).GetEnumerator();
                        try {
                            for (
                            ; attributeEnumerator.MoveNext(); 
                            ) {
                                System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributeEnumerator.Current));
                                // The comparison is case-sensitive and uses the qualified name, so
                                // "Address" or a prefixed name does not match.
                                if (((string)(attribute.Name) == "address")) 
                                {
                                    return ((string)(attribute.Value));
                                }
                            }
                        }
                        finally {
                            // Disposes the enumerator when it supports disposal, which is what a
                            // foreach loop would do in its finally block.
                            IDisposable disposable;
                            disposable = attributeEnumerator as System.IDisposable;
                            if ((disposable != null)) 
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                }
                finally {
                    IDisposable disposable;
                    disposable = clientEnumerator as System.IDisposable;
                    if ((disposable != null)) 
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch {
            }
            // Returned both when no client has an address attribute and when parsing fails;
            // LoadEndpointAddress treats it as having no address.
            return string.Empty;
        }
        private sealed class ResourceFinder {
            
            public string resourceName;
            
            public System.Reflection.Assembly assembly;

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesResourceName(string x) {
                // Ordinal, case-sensitive comparison; the assembly name is looked up again for
                // each candidate resource name.
                return x.Equals(((string)(assembly.GetName().Name)) + ((string)("." + resourceName)));
            }
        }
    }
}

#pragma warning restore 1591
