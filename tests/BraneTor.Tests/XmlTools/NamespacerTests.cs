using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Nordazo.XmlTools;
using Xunit;

namespace BraneTor.Tests.XmlTools
{
    public class NamespacerTests
    {
        /// <summary>
        /// Three types in three namespaces. Attachment reaches Header a second time, so the list
        /// must not repeat it.
        /// </summary>
        [XmlRoot("Wniosek", Namespace = "urn:test:request")]
        public class Request
        {
            public Header Naglowek { get; set; }

            [XmlElement("Zalacznik", Type = typeof(Attachment))]
            public object[] Zalaczniki { get; set; }
        }

        [XmlType(Namespace = "urn:test:header")]
        public class Header
        {
            public string Kod { get; set; }
        }

        [XmlType(Namespace = "urn:test:attachment")]
        public class Attachment
        {
            public Header Naglowek { get; set; }
        }

        [Fact]
        public void SampleDocument_NamespacesAndGeneratedPrefixes()
        {
            Assert.Equal("urn:test:request", Namespacer.GetRootNamespace(typeof(Request)));
            // Root first, then the others in the order their members are reached.
            Assert.Equal(new[] { "urn:test:request", "urn:test:header", "urn:test:attachment" }, Namespacer.GetNamespaces(typeof(Request)));

            XmlSerializerNamespaces namespaces = Namespacer.GetNamespacesForXmlSerializer("ns", typeof(Request));
            // Prefixes are the given base plus a 1-based index: "ns" gives ns1, ns2, ns3 in
            // GetNamespaces order. The pairs are sorted before comparing.
            Assert.Equal(new[] { "ns1:urn:test:request", "ns2:urn:test:header", "ns3:urn:test:attachment" }, namespaces.ToArray().Select(n => n.Name + ":" + n.Namespace).OrderBy(n => n));

            var writer = new StringWriter();
            new XmlSerializer(typeof(Request)).Serialize(writer, new Request { Naglowek = new Header { Kod = "X" }, Zalaczniki = new object[] { new Attachment() } }, namespaces);
            Assert.Contains("<ns1:Wniosek", writer.ToString());
            Assert.Contains("<ns2:Kod>X</ns2:Kod>", writer.ToString());
        }

        [Fact]
        public void NoNamespaces_GiveNoSerializerNamespaces()
        {
            Assert.Equal(string.Empty, Namespacer.GetRootNamespace(typeof(string)));
            // A type without namespaces gives null rather than an empty set, so callers must
            // handle null.
            Assert.Null(Namespacer.GetNamespacesForXmlSerializer("ns", typeof(string)));
        }
    }
}
