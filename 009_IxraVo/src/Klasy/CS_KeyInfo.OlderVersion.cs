/*
 * Builds an XML-DSig ds:KeyInfo / ds:X509Data / ds:X509Certificate block and returns the KeyInfo
 * node. The certificate text is the Base64 of the RawData of a CS_Certificate created inside the
 * method. The DataX and ustawienia arguments are not read.
 */
using System;
using System.Xml;
using CSigner;
using System.Security;
using DokumentyLib;
using UserControl.Certyfikaty;

namespace IxraVo.Klasy
{
    public class CS_KeyInfo
    {
        private string _value1;
        private string _value2;

            /*
            <ds:KeyInfo>
                   <ds:X509Data>
                        <ds:X509Certificate>
                        ...
                        </ds:X509Certificate>
                   </ds:X509Data>
            </ds:KeyInfo>
            */
        public System.Xml.XmlNode CreateKeyInfo(ref System.Xml.XmlDocument xmlSignature, 
                                                System.Xml.XmlNode InsertAfterNode,
                                                Data DataX, 
                                                UserControl.Ustawienia.sUstawienia ustawienia)
        {
            // This certificate comes from a new CS_Certificate, not from a parameter, and its
            // RawData becomes the Base64 text on the innermost element.
            CS_Certificate CS_Certificate = new CS_Certificate();

            System.Xml.XmlNode KeyInfo;

            XM XML = new XM();
            // All three calls get the same InsertAfterNode and differ in the third string
            // ("Signature", "KeyInfo", "X509Data"), which names the element each new node belongs
            // under. They run from outer to inner.
            KeyInfo = XML._AppendChild(xmlSignature, InsertAfterNode, "Signature", "ds:KeyInfo",
                                     "http://www.w3.org/2000/09/xmldsig#", "", "", "", "", "", "", "");

            System.Xml.XmlNode X509Data = XML._AppendChild(xmlSignature,InsertAfterNode, "KeyInfo","ds:X509Data","http://www.w3.org/2000/09/xmldsig#",
                                      "","", "","","", "", "");

            System.Xml.XmlNode X509Certificate = XML._AppendChild(xmlSignature,InsertAfterNode, "X509Data", "ds:X509Certificate","http://www.w3.org/2000/09/xmldsig#",
                                                "","", "","","",  Convert.ToBase64String(CS_Certificate.RawData), "");

            // Only the outer KeyInfo node is returned, and the caller places the rest of the
            // signature relative to it.
            return KeyInfo;
        }
    }
}
