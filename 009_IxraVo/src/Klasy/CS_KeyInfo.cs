using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace IxraVo.Klasy
{
    /// <summary>
    /// The form CS_Signature calls: ds:KeyInfo/ds:X509Data/ds:X509Certificate with the signer's
    /// certificate (Base64 of its DER bytes) appended under Parent.
    /// </summary>
    public partial class CS_KeyInfo
    {
        public string xmlns = "http://www.w3.org/2000/09/xmldsig#";

        public CS_KeyInfo(ref XmlDocument xmlKeyInfo, XmlNode Parent, X509Certificate2 X509)
        {
            XM XML = new XM();
            XmlNode keyInfo = XML._AppendChild(xmlKeyInfo, Parent, "", "ds:KeyInfo", xmlns, "", "", "", "", "", "", "");
            XmlNode x509Data = XML._AppendChild(xmlKeyInfo, keyInfo, "", "ds:X509Data", xmlns, "", "", "", "", "", "", "");
            XML._AppendChild(xmlKeyInfo, x509Data, "", "ds:X509Certificate", xmlns, "", "", "", "", "", "", Convert.ToBase64String(X509.RawData));
        }
    }
}
