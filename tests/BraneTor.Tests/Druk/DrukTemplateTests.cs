using System;
using System.IO;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Druk
{
    public class DrukTemplateTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorDruk" + Guid.NewGuid().ToString("N"));

        public DrukTemplateTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CommercialOnlyFlagIsReadFromTheTemplateFile()
        {
            // The template is looked up by the file name in PlikKonfiguracyjny inside the folder
            // that is passed.
            string path = Path.Combine(folder, Ustawienia.PlikKonfiguracyjny);
            File.WriteAllText(path, "<?xml version=\"1.0\"?><Druk><Nazwa>CIT-8</Nazwa><DrukTylkoWWersjiKomercyjnej>true</DrukTylkoWWersjiKomercyjnej></Druk>");
            Assert.True(DrukProject.Druk.GetDrukCommercialValue(folder));

            // When the element is missing, the flag reads as false.
            File.WriteAllText(path, "<?xml version=\"1.0\"?><Druk><Nazwa>CIT-8</Nazwa></Druk>");
            Assert.False(DrukProject.Druk.GetDrukCommercialValue(folder));
        }

        [Fact]
        public void DateTextIsReadInTheConfiguredCulture()
        {
            // "03.04.2020" must give 3 April, so the day comes first and the month second.
            Assert.Equal(new DateTime(2020, 4, 3), DrukProject.Druk.DataParsuj("03.04.2020"));
        }
    }
}
