/*
 * Produces a signed file by building CS_Signature three times with the same inputs. The first
 * build has empty digests and is used only to compute the two digest values. The second build
 * embeds those digests, and its canonical form (selector 0) is signed with the certificate's
 * private key using RSA PKCS#1. The third build embeds the signature value and is saved to
 * FileNameOut.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace IxraVo.Klasy
{
	public class SignerSha1
	{
		public XmlDocument xmlSign;
		public bool Valid;

		public SignerSha1(string FileNameIn, string FileNameOut, X509Certificate2 X509)
		{
			RSAPKCS1SignatureFormatter formatter = new RSAPKCS1SignatureFormatter(X509.PrivateKey);
			formatter.SetHashAlgorithm("");
			XM xm = new XM();
			// The timestamp is taken once and reused, so all three builds contain the same value
			// and the digests computed from the earlier build match the final document.
			string signDataTime = xm.SignDataTime();
			CS_Signature signature = new CS_Signature(FileNameIn, X509, signDataTime, "", "", "");
			xmlSign = signature.xmlSignature;
			string digestValue2 = Convert.ToBase64String(xm.Can(xmlSign, "", 0));
			string digestValue1 = Convert.ToBase64String(xm.Canonicalization(xmlSign, "", 1));
			signature = new CS_Signature(FileNameIn, X509, signDataTime, digestValue1, digestValue2, "");
			xmlSign = signature.xmlSignature;
			byte[] signedInfo = xm.Canonicalization(xmlSign, "", 0);
			string signatureValue = Convert.ToBase64String(formatter.CreateSignature(signedInfo));
			signature = new CS_Signature(FileNameIn, X509, signDataTime, digestValue1, digestValue2, signatureValue);
			xmlSign = signature.xmlSignature;
			xmlSign.PreserveWhitespace = true;
			xmlSign.Save(FileNameOut);
			// CS_Valid checks only that the saved file exists.
			Valid = CS_Valid(FileNameOut);
		}

		public bool CS_Valid(string FileNameOut)
		{
			return File.Exists(FileNameOut);
		}
	}
}
