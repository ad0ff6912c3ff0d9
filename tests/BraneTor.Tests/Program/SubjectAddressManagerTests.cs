using BazaKontrahentowProject.Entities;
using Xunit;
using AddressManager = BraneTor.SubjectAddressManager.SubjectAddressManager;

namespace BraneTor.Tests.Program
{
    public class SubjectAddressManagerTests
    {
        [Fact]
        public void AFilledCorrespondenceAddressIsReportedThenOverwrittenByTheMainOne()
        {
            var kontrahent = new Kontrahent { Ulica = "Polna", Miejscowosc = "Kraków", UlicaKorespondencja = "Leśna" };
            // The correspondence street is filled, so copying would overwrite it.
            Assert.True(AddressManager.SubjectCorrespondenceAddressWillBeOverrided(kontrahent));

            Assert.True(AddressManager.CopyDataToCorrespondenceAddress(kontrahent).Success);

            Assert.Equal("Polna", kontrahent.UlicaKorespondencja);
            Assert.Equal("Kraków", kontrahent.MiejscowoscKorespondencja);
            // After copying, the check no longer reports an overwrite.
            Assert.False(AddressManager.SubjectCorrespondenceAddressWillBeOverrided(kontrahent));
        }
    }
}
