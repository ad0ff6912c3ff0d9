using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using Xunit;

namespace BraneTor.Tests.FormsProvider
{
    public class FormsDataValidatorTests
    {
        [Fact]
        public void IdentifiersAndAccountNumbersAreCheckedByTheirCheckDigits()
        {
            IFormsDataValidator validator = new FormsDataValidator();

            // Dashes in a NIP are ignored. Changing only the last digit breaks the check digit,
            // and the PESEL pair below works the same way.
            Assert.True(validator.NipIsValid("526-025-02-74"));
            Assert.False(validator.NipIsValid("5260250275"));
            Assert.True(validator.PeselIsValid("44051401359"));
            Assert.False(validator.PeselIsValid("44051401358"));
            // An account number may carry the PL prefix and spaces. Changing the check digits from
            // 61 to 62 makes it fail.
            Assert.True(validator.BankAccountNumberIsValid("PL 61 1090 1014 0000 0712 1981 2874"));
            Assert.False(validator.BankAccountNumberIsValid("62 1090 1014 0000 0712 1981 2874"));
            // An empty NIP passes by default and fails only when the second argument is false.
            Assert.True(validator.NipIsValid(string.Empty));
            Assert.False(validator.NipIsValid(string.Empty, false));
        }

        [Fact]
        public void AFiveDigitYearIsAnInvalidDate()
        {
            IFormsDataValidator validator = new FormsDataValidator();

            // 2024 is a leap year, so 29 February is valid there, while the five-digit year is
            // rejected outright.
            Assert.False(validator.DateIsValid("20245", "2", "29"));
            Assert.True(validator.DateIsValid("2024", "2", "29"));
        }
    }
}
