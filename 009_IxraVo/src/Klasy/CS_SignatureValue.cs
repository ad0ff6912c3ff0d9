/*
 * Appends one ds:SignatureValue element with an Id attribute under Parent. Its text is the
 * signature string, which the caller computes beforehand.
 */
using System.Xml;

namespace IxraVo.Klasy
{
    public class CS_SignatureValue
    {
        public string xmlns="http://www.w3.org/2000/09/xmldsig#";
        public string IdSignatureValue       = "NSAPSignatureValue";

        /*  
            <ds:SignatureValue Id="NSAPSignatureValue">
               ...
            </ds:SignatureValue>
        */

        public CS_SignatureValue(ref System.Xml.XmlDocument xmlSignatureValue,
                                System.Xml.XmlNode Parent,
                                string SignatureValue)
        {
            XM XML = new XM();
                         // The new node is not kept or returned, so callers reach it through
                         // Parent. The field initializers run before this body, so changing
                         // IdSignatureValue after construction has no effect.
                         XML._AppendChild(xmlSignatureValue, Parent,"", "ds:SignatureValue",xmlns,"Id", IdSignatureValue, "", "", "", "", SignatureValue);
        }
    }
}
