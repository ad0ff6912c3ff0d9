/*
 * Declares boolean checks for NIP, REGON, PESEL, calendar dates and bank account numbers.
 */
namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface IFormsDataValidator
    {
        bool NipIsValid(string numer);

        /// <summary>
        /// Overloads with a bool parameter let the caller say whether empty input counts as valid;
        /// single-argument forms leave that choice to the implementation.
        /// </summary>
        bool NipIsValid(string numer, bool pustyJestPrawidlowy);

        bool RegonIsValid(string numer);

        bool RegonIsValid(string numer, bool pustyJestPrawidlowy);

        bool PeselIsValid(string numer);

        bool PeselIsValid(string numer, bool pustyJestPrawidlowy);

        bool DateIsValid(int year, int month, int day);

        bool DateIsValid(string year, string month, string day);

        bool BankAccountNumberIsValid(string bankAccountNumber);

        bool BankAccountNumberIsValid(string bankAccountNumber, bool emptyIsValid);
    }
}
