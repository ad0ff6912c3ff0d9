/*
 * Builds the ds:SignedInfo element of an XML-DSig signature under Parent. It holds the
 * canonicalization and signature methods, then two ds:Reference entries. The first points at
 * #NSAPDocument through a C14N transform, and the second points at #NSAPSignedProperties, typed as
 * XAdES SignedProperties. Both digest values are computed elsewhere and passed in as strings, so
 * they must already match what those targets canonicalize to. Algorithm URIs and Ids come from
 * public fields set by initializers before the constructor body runs, so assigning them after
 * construction leaves the built XML unchanged.
 */
using System;
using System.Xml;

namespace IxraVo.Klasy
{
   public class CS_SignedInfo
    {
        public string xmlns="http://www.w3.org/2000/09/xmldsig#";

        /*
               <ds:SignedInfo Id="NSAPSignedInfo" xmlns="http://www.w3.org/2000/09/xmldsig#">
                    <ds:CanonicalizationMethod Algorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315" />
                    <ds:SignatureMethod Algorithm="http://www.w3.org/2001/04/xmldsig-more#rsa-sha256" />
                    <ds:Reference Id="NSAPReference_1" URI="#NSAPDocument">
                    <ds:Transforms>
                        <ds:Transform Algorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315" />
                    </ds:Transforms>
                    <ds:DigestMethod Algorithm="http://www.w3.org/2001/04/xmlenc#sha256" />
                    <ds:DigestValue>YTZtkN/KNa5mMMTOG3skkVYLyeH2XpGza3KJh2BBvpI=</ds:DigestValue>
                    </ds:Reference>
                    <ds:Reference Id="NSAPReference_2" Type="http://uri.etsi.org/01903#SignedProperties" URI="#NSAPSignedProperties">
                    <ds:DigestMethod Algorithm="http://www.w3.org/2001/04/xmlenc#sha256" />
                    <ds:DigestValue>9xClb+nZ1YEOsRJZegUtPssVoLvxFWxFW3foCO91MWc=</ds:DigestValue>
                    </ds:Reference>
                </ds:SignedInfo>
        
        */


        public string    IdSignedInfo="NSAPSignedInfo";                           //Atrybutu  - NSAP Singnetrue Info - identyfikator podpisu
        /// <summary>
        /// Each URI is "#" plus the target Id. For example, "#NSAPDocument" resolves to the element
        /// whose Id is NSAPDocument, so these values must stay in step with the Ids written on the
        /// signed elements.
        /// </summary>
        public string    IdReference_1="NSAPReference_1";                         //Atrybut   - Identyfikator pierwszego  NSAP Reference (odociłka)
        public string    ReferenceURI_1="#NSAPDocument";                          //Atrybut   - Adres URI pierwszego NSAP Reference - Wskazuje na fragmen dokumentu
        public string    IdReference_2="NSAPReference_2";                         //Atrybut   - Identyfikator drugiego NSAP Reference (odociłka)
        public string    ReferenceURI_2="#NSAPSignedProperties";                  //Atrybut   - Dres URI drugiego NSAP Reference (odociłka)
        public string    CanonicalizationMethodAlgorithm
                    = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
        /// <summary>
        /// This names how the signature value is produced, so it must match the key type and hash
        /// actually used to sign the canonical SignedInfo.
        /// </summary>
        public string    SignatureMethodAlgorithm="http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
        public string    TransformAlgorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
        /// <summary>
        /// Both references use SHA-256, so each digest argument is the Base64 of a 32-byte hash,
        /// which is 44 characters ending in one "=".
        /// </summary>
        public string    DigestMethodAlgorithm="http://www.w3.org/2001/04/xmlenc#sha256";
        public string Type="http://uri.etsi.org/01903#SignedProperties";
        /// <summary>
        /// DigestValue_1 belongs to the document reference and DigestValue_2 to the
        /// SignedProperties reference. Swapping them makes both references fail verification.
        /// </summary>
        public CS_SignedInfo(ref System.Xml.XmlDocument xmlSignedInfo,
                             System.Xml.XmlNode Parent,
                             string DigestValue_1,
                             string DigestValue_2)
        {
            
            XM XML = new XM();
            // Every later call hangs off this SignedInfo node or off its References, so it has to
            // be appended first.
            System.Xml.XmlNode Node = XML._AppendChild(xmlSignedInfo, Parent, "", "ds:SignedInfo",xmlns,"Id", IdSignedInfo, "", "", "", "", "");

                            // Children follow the XML-DSig schema order: CanonicalizationMethod,
                            // SignatureMethod, then the References.
                            XML._AppendChild(xmlSignedInfo, Node,"", "ds:CanonicalizationMethod",xmlns,"Algorithm", CanonicalizationMethodAlgorithm, "", "", "", "", "");
                            XML._AppendChild(xmlSignedInfo, Node,"", "ds:SignatureMethod",xmlns,"Algorithm", SignatureMethodAlgorithm, "", "", "", "", "");        
                            System.Xml.XmlNode Node1 = XML._AppendChild(xmlSignedInfo, Node,"", "ds:Reference",xmlns,"Id", IdReference_1, "URI", ReferenceURI_1, "", "", "");
                                                // Only the first reference gets Transforms, and it
                                                // is appended before DigestMethod and DigestValue as
                                                // the schema requires.
                                                System.Xml.XmlNode Node3 = XML._AppendChild(xmlSignedInfo, Node1, "", "ds:Transforms",xmlns, "", "", "", "","", "", ""); 
                                                        XML._AppendChild(xmlSignedInfo, Node3,"", "ds:Transform",xmlns,"Algorithm", TransformAlgorithm, "", "", "", "", "");
                                                        XML._AppendChild(xmlSignedInfo, Node1,"", "ds:DigestMethod",xmlns,"Algorithm", DigestMethodAlgorithm, "", "", "", "", "");
                                                        XML._AppendChild(xmlSignedInfo, Node1,"", "ds:DigestValue",xmlns,"", "", "", "","", "", DigestValue_1);

                            // The Type attribute marks this reference as pointing at XAdES
                            // SignedProperties. It carries no Transforms, only DigestMethod and
                            // DigestValue.
                            System.Xml.XmlNode Node2 = XML._AppendChild(xmlSignedInfo, Node,"", "ds:Reference",xmlns,"Id", IdReference_2,"Type", Type ,"URI", ReferenceURI_2, "");  
                                               XML._AppendChild(xmlSignedInfo, Node2,"", "ds:DigestMethod",xmlns,"Algorithm", DigestMethodAlgorithm, "", "", "", "", "");
                                               XML._AppendChild(xmlSignedInfo, Node2,"", "ds:DigestValue",xmlns,"", "", "", "","", "", DigestValue_2);

        }
                  
    }
}
