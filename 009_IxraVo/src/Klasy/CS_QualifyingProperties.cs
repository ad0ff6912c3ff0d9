/*
 * Builds the signed-properties block of a XAdES signature: a ds Object holding
 * QualifyingProperties with the signing time, a SHA-256 digest of the certificate, its issuer name
 * and serial number, and a format entry for the object referenced as "#Object". The constructor
 * assigns the Id, namespace and prefix fields and then runs a chain of _AppendChild calls, passing
 * each returned node as the parent of deeper ones. CS_QualifyingProperties2 repeats that chain
 * with the same fields for a given Parent. X509SigningCertificate and X509GetSerialNumber produce
 * the text for the DigestValue and X509SerialNumber elements.
 */
using System;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Numerics;
using Digest = System.Security.Cryptography.SHA256CryptoServiceProvider;

namespace IxraVo.Klasy
{
    public class CS_QualifyingProperties
    {
        /// <summary>
        /// These fields are assigned only in the constructor, and CS_QualifyingProperties2 reads
        /// them, so both builds write identical Ids, namespaces and target.
        /// </summary>
        string QualifyingPropertiesId;
        string QualifyingPropertiesTarget;
        string SignedPropertiesId;
        string SignedSignaturePropertiesId;
        string SignedDataObjectPropertiesId;
        string DataObjectFormatObjectReference;
        string xades;
        string xmldsig;
        string dsPrefix;
        string xadesPrefix;
        string CertDigestAlgorithm;


        /// <summary>
        /// Passing each returned node as the parent argument of later calls gives the nesting
        /// Object, QualifyingProperties, SignedProperties, then SignedSignatureProperties and
        /// SignedDataObjectProperties side by side.
        /// </summary>
        public CS_QualifyingProperties(ref XmlDocument XmlQualifyingProperties, XmlNode Parent, X509Certificate2 X509, string SingDataTime)
        {
            QualifyingPropertiesId = "QualifyingProperties";
            QualifyingPropertiesTarget = "#xmldsig-e163f618-3da3-4979-94e1-37fa80b2073b";
            SignedPropertiesId = "SignedProperties";
            SignedSignaturePropertiesId = "SignedSignatureProperties";
            SignedDataObjectPropertiesId = "SignedDataObjectProperties";
            // "#Object" points to an element whose Id is "Object", which is the IdObject value
            // that CS_Document writes on its wrapper.
            DataObjectFormatObjectReference = "#Object";
            xades = "http://uri.etsi.org/01903/v1.3.2#";
            xmldsig = "http://www.w3.org/2000/09/xmldsig#";
            dsPrefix = "ds";
            xadesPrefix = "xades";
            // This URI names SHA-256, which matches the hash that X509SigningCertificate computes
            // for the DigestValue below.
            CertDigestAlgorithm = "http://www.w3.org/2001/04/xmlenc#sha256";

            XM a;

            a = new XM();

            System.Xml.XmlNode DsObject = a._AppendChild(XmlQualifyingProperties, Parent, dsPrefix, "Object", xmldsig, "", "", "", "", "", "", "");

            System.Xml.XmlNode QualifyingProperties = a._AppendChild(XmlQualifyingProperties, DsObject, xadesPrefix, "QualifyingProperties", xades, "Id", QualifyingPropertiesId, "Target", QualifyingPropertiesTarget, "", "", "");

            System.Xml.XmlNode SignedProperties = a._AppendChild(XmlQualifyingProperties, QualifyingProperties, xadesPrefix, "SignedProperties", xades, "Id", SignedPropertiesId, "", "", "", "", "");

            System.Xml.XmlNode SignedSignatureProperties = a._AppendChild(XmlQualifyingProperties, SignedProperties, xadesPrefix, "SignedSignatureProperties", xades, "Id", SignedSignaturePropertiesId, "", "", "", "", "");

            // SingDataTime is written exactly as the caller passes it, with no parsing or
            // formatting here.
            a._AppendChild(XmlQualifyingProperties, SignedSignatureProperties, xadesPrefix, "SigningTime", xades, "", "", "", "", "", "", SingDataTime);

            System.Xml.XmlNode SigningCertificate = a._AppendChild(XmlQualifyingProperties, SignedSignatureProperties, xadesPrefix, "SigningCertificate", xades, "", "", "", "", "", "", "");

            System.Xml.XmlNode Cert = a._AppendChild(XmlQualifyingProperties, SigningCertificate, xadesPrefix, "Cert", xades, "", "", "", "", "", "", "");

            System.Xml.XmlNode CertDigest = a._AppendChild(XmlQualifyingProperties, Cert, xadesPrefix, "CertDigest", xades, "", "", "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, CertDigest, dsPrefix, "DigestMethod", xmldsig, "Algorithm", CertDigestAlgorithm, "", "", "", "", "");

            // The certificate digest is computed at this point, so a change to the hash in
            // X509SigningCertificate must also change CertDigestAlgorithm above.
            a._AppendChild(XmlQualifyingProperties, CertDigest, dsPrefix, "DigestValue", xmldsig, "", "", "", "", "", "", X509SigningCertificate(X509));

            System.Xml.XmlNode IssuerSerial = a._AppendChild(XmlQualifyingProperties, Cert, xadesPrefix, "IssuerSerial", xades, "", "", "", "", "", "", "");

            // IssuerName.Name is the issuer's distinguished name as .NET formats it.
            a._AppendChild(XmlQualifyingProperties, IssuerSerial, dsPrefix, "X509IssuerName", xmldsig, "", "", "", "", "", "", X509.IssuerName.Name);

            // The serial number is written in decimal, converted from the certificate's hex form
            // by X509GetSerialNumber.
            a._AppendChild(XmlQualifyingProperties, IssuerSerial, dsPrefix, "X509SerialNumber", xmldsig, "", "", "", "", "", "", X509GetSerialNumber(X509));

            System.Xml.XmlNode SignedDataObjectProperties = a._AppendChild(XmlQualifyingProperties, SignedProperties, xadesPrefix, "SignedDataObjectProperties", xades, "Id", SignedDataObjectPropertiesId, "", "", "", "", "");

            System.Xml.XmlNode DataObjectFormat = a._AppendChild(XmlQualifyingProperties, SignedDataObjectProperties, xadesPrefix, "DataObjectFormat", xades, "ObjectReference", DataObjectFormatObjectReference, "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, DataObjectFormat, xadesPrefix, "MimeType", xades, "", "", "", "", "", "", "text/xml");

            a._AppendChild(XmlQualifyingProperties, DataObjectFormat, xadesPrefix, "Encoding", xades, "", "", "", "", "", "", "http://uri.etsi.org/01903/v1.3.2#");
        }

        /// <summary>
        /// Uses the same fields the constructor assigned but literal "ds" and "xades" prefixes, so
        /// the output matches the constructor's as long as dsPrefix and xadesPrefix keep those
        /// values.
        /// </summary>
        public void CS_QualifyingProperties2(ref XmlDocument XmlQualifyingProperties, XmlNode Parent, X509Certificate2 X509, string SingDataTime)
        {
            XM a;

            a = new XM();

            System.Xml.XmlNode DsObject = a._AppendChild(XmlQualifyingProperties, Parent, "ds", "Object", xmldsig, "", "", "", "", "", "", "");

            System.Xml.XmlNode QualifyingProperties = a._AppendChild(XmlQualifyingProperties, DsObject, "xades", "QualifyingProperties", xades, "Id", QualifyingPropertiesId, "Target", QualifyingPropertiesTarget, "", "", "");

            System.Xml.XmlNode SignedProperties = a._AppendChild(XmlQualifyingProperties, QualifyingProperties, "xades", "SignedProperties", xades, "Id", SignedPropertiesId, "", "", "", "", "");

            System.Xml.XmlNode SignedSignatureProperties = a._AppendChild(XmlQualifyingProperties, SignedProperties, "xades", "SignedSignatureProperties", xades, "Id", SignedSignaturePropertiesId, "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, SignedSignatureProperties, "xades", "SigningTime", xades, "", "", "", "", "", "", SingDataTime);

            System.Xml.XmlNode SigningCertificate = a._AppendChild(XmlQualifyingProperties, SignedSignatureProperties, "xades", "SigningCertificate", xades, "", "", "", "", "", "", "");

            System.Xml.XmlNode Cert = a._AppendChild(XmlQualifyingProperties, SigningCertificate, "xades", "Cert", xades, "", "", "", "", "", "", "");

            System.Xml.XmlNode CertDigest = a._AppendChild(XmlQualifyingProperties, Cert, "xades", "CertDigest", xades, "", "", "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, CertDigest, "ds", "DigestMethod", xmldsig, "Algorithm", CertDigestAlgorithm, "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, CertDigest, "ds", "DigestValue", xmldsig, "", "", "", "", "", "", X509SigningCertificate(X509));

            System.Xml.XmlNode IssuerSerial = a._AppendChild(XmlQualifyingProperties, Cert, "xades", "IssuerSerial", xades, "", "", "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, IssuerSerial, "ds", "X509IssuerName", xmldsig, "", "", "", "", "", "", X509.IssuerName.Name);

            a._AppendChild(XmlQualifyingProperties, IssuerSerial, "ds", "X509SerialNumber", xmldsig, "", "", "", "", "", "", X509GetSerialNumber(X509));

            System.Xml.XmlNode SignedDataObjectProperties = a._AppendChild(XmlQualifyingProperties, SignedProperties, "xades", "SignedDataObjectProperties", xades, "Id", SignedDataObjectPropertiesId, "", "", "", "", "");

            System.Xml.XmlNode DataObjectFormat = a._AppendChild(XmlQualifyingProperties, SignedDataObjectProperties, "xades", "DataObjectFormat", xades, "ObjectReference", DataObjectFormatObjectReference, "", "", "", "", "");

            a._AppendChild(XmlQualifyingProperties, DataObjectFormat, "xades", "MimeType", xades, "", "", "", "", "", "", "text/xml");

            a._AppendChild(XmlQualifyingProperties, DataObjectFormat, "xades", "Encoding", xades, "", "", "", "", "", "", "http://uri.etsi.org/01903/v1.3.2#");
        }

        public string X509GetSerialNumber(X509Certificate2 X509)
        {
            // SerialNumber is a big-endian hex string, and parsing with HexNumber treats a leading
            // digit 8–F as a sign bit. The "0" prefix keeps the value positive: "FF" alone parses
            // to -1, while "0FF" parses to 255, which ToString returns as "255".
            var parsed = BigInteger.Parse("0" + X509.SerialNumber, System.Globalization.NumberStyles.HexNumber);

            return parsed.ToString();
        }

        public string X509SigningCertificate(X509Certificate2 X509)
        {
            // RawData is the certificate's full DER encoding, so the digest covers the whole
            // certificate rather than only its public key.
            byte[] rawData = X509.RawData;

            Digest digest = new Digest();

            // The certificate bytes are hashed with SHA-256, which gives a 32-byte hash and 44
            // Base64 characters.
            byte[] hash = digest.ComputeHash(rawData);

            // The Base64 text is the form that goes into the DigestValue element.
            return Convert.ToBase64String(hash);
        }
    }
}
