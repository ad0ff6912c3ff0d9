/*
 * Builds an XML signature document. It creates a fresh XmlDocument with a declaration and appends
 * one root node through XM. Five builder classes then each add their part under that root, all
 * working on the same document passed by ref. Finally the whole document is run through Canonical
 * XML (C14N) and reloaded in that form.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace IxraVo.Klasy
{
	public class CS_Signature
	{
		public string IdSignature;
		public string xmlns;
		public XmlDocument xmlSignature;

		public CS_Signature(string FileNameIn, X509Certificate2 X509, string SingDataTime, string DigestValue_1, string DigestValue_2, string SignatureValue)
		{
			IdSignature = "";
			xmlns = "";
			XM xm = new XM();
			xmlSignature = new XmlDocument();
			xmlSignature.AppendChild(xmlSignature.CreateXmlDeclaration("", "", null));
			XmlNode node = xm._AppendChild(xmlSignature, xmlSignature, "", "", xmlns, "", IdSignature, "", "", "", "", "");
			// The builders run in this order, so their parts appear under the root in this
			// sequence.
			new CS_SignedInfo(ref xmlSignature, node, DigestValue_1, DigestValue_2);
			new CS_SignatureValue(ref xmlSignature, node, SignatureValue);
			new CS_KeyInfo(ref xmlSignature, node, X509);
			new CS_QualifyingProperties(ref xmlSignature, node, X509, SingDataTime);
			new CS_Document(ref xmlSignature, node, FileNameIn);
			// The document is replaced by its canonical output, so later canonicalization and
			// digests work on this form.
			XmlDsigC14NTransform transform = new XmlDsigC14NTransform();
			transform.LoadInput(xmlSignature);
			xmlSignature.Load((MemoryStream)transform.GetOutput());
			xmlSignature.PreserveWhitespace = true;
		}
	}
}
