using System.IO;
using PelraVia.General.Tools;
using PelraVia.General.XmlStructure;
using Xunit;

namespace BraneTor.Tests.Runner
{
    /// <summary>
    /// The object creator the runner's converters hand to a form's conversion formulas
    /// (003 DeklaracjeObjectCreator): the source XML read into the formulas' type as it stands.
    /// </summary>
    public class ConversionObjectCreatorTests
    {
        [Fact]
        public void SourceXmlIsReadWithItsWhitespaceAndAMissingFileGivesNull()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<Deklaracja><Naglowek><KodFormularza>JPK_FA</KodFormularza><KodSystemowy> JPK_FA (4) </KodSystemowy>"
                    + "<WariantFormularza>  </WariantFormularza></Naglowek></Deklaracja>");
                var creator = new DeklaracjeObjectCreator();

                Deklaracja read = creator.CreateFromXmlFile<Deklaracja>(path);

                Assert.Equal("JPK_FA", read.Naglowek.KodFormularza);
                Assert.Equal(" JPK_FA (4) ", read.Naglowek.KodSystemowy);
                Assert.Equal("  ", read.Naglowek.WariantFormularza);
                Assert.Null(read.Naglowek.WersjaSchemy);
                Assert.Null(creator.CreateFromXmlFile<Deklaracja>(path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
