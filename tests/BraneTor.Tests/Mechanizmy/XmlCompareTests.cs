/*
 * Tests DrukProgramMechanizmy.CompareXmlFiles, which compares an unsigned XML document with a
 * signed one and reports equality through an out flag, separately from the call's status.
 */
using System.Text;
using WzoryDrukowMechanizmy;
using Xunit;

namespace BraneTor.Tests.Mechanizmy
{
    public class XmlCompareTests
    {
        /// <summary>
        /// An XML-DSig Signature element with placeholder content; the documents still compare
        /// equal, so the signature's value is not verified.
        /// </summary>
        private const string Podpis = "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo /><SignatureValue>AAAA</SignatureValue></Signature>";

        [Fact]
        public void SignedDocumentIsComparedWithItsUnsignedOriginal()
        {
            byte[] niepodpisany = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Deklaracja><Pole>1</Pole></Deklaracja>");
            // Adds line breaks, indentation and the signature, and rowne stays true, so neither
            // affects the comparison.
            byte[] podpisany = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Deklaracja>\n  <Pole>1</Pole>\n  " + Podpis + "\n</Deklaracja>");
            // Changes Pole from 1 to 2, which must give a successful call with rowne false.
            byte[] zmieniony = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Deklaracja><Pole>2</Pole>" + Podpis + "</Deklaracja>");

            var status = DrukProgramMechanizmy.CompareXmlFiles(niepodpisany, podpisany, out bool rowne);
            Assert.True(status.Success, status.Message + status.Details);
            Assert.True(rowne);

            status = DrukProgramMechanizmy.CompareXmlFiles(niepodpisany, zmieniony, out rowne);
            Assert.True(status.Success, status.Message + status.Details);
            Assert.False(rowne);

            // Comparing an unsigned document with itself makes the call fail rather than report
            // equality.
            Assert.False(DrukProgramMechanizmy.CompareXmlFiles(niepodpisany, niepodpisany, out rowne).Success);

            // A signature written with a namespace prefix is removed the same way.
            byte[] podpisanyZPrefiksem = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Deklaracja><Pole>1</Pole>" +
                Podpis.Replace("<Signature xmlns=", "<ds:Signature xmlns:ds=").Replace("</Signature>", "</ds:Signature>") + "</Deklaracja>");
            status = DrukProgramMechanizmy.CompareXmlFiles(niepodpisany, podpisanyZPrefiksem, out rowne);
            Assert.True(status.Success, status.Message + status.Details);
            Assert.True(rowne);
        }
    }
}
