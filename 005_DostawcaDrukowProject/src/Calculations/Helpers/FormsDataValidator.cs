/*
 * Validates form input. Identification and bank account numbers are passed unchanged to wrapper or
 * validator classes, each in a plain form and in one taking a flag that says whether an empty
 * value counts as valid. Dates are checked here: the string overload parses all three parts as
 * integers and then applies the numeric range and month-length check.
 */
namespace DostawcaDrukowProject.Calculations.Helpers
{
  using BazaKontrahentowProject.Entities.Helpers;
  using DostawcaDrukowProject.Calculations.Interfaces;
  using System;

  public class FormsDataValidator : IFormsDataValidator
  {
    #region NumeryIdentyfikacyjne

    /// <summary>
    /// The overloads without a flag leave the decision about empty input to the wrapper's own
    /// default.
    /// </summary>
    public bool NipIsValid(string numer)
    {
      return (NipWrapper.NipIsValid(numer));
    }

    public bool NipIsValid(string numer, bool pustyJestPrawidlowy)
    {
      return (NipWrapper.NipIsValid(numer, pustyJestPrawidlowy));
    }

    public bool RegonIsValid(string numer)
    {
      return (RegonWrapper.RegonIsValid(numer));
    }

    public bool RegonIsValid(string numer, bool pustyJestPrawidlowy)
    {
      return (RegonWrapper.RegonIsValid(numer, pustyJestPrawidlowy));
    }

    public bool PeselIsValid(string numer)
    {
      return (PeselWrapper.PeselIsValid(numer));
    }

    public bool PeselIsValid(string numer, bool pustyJestPrawidlowy)
    {
      return (PeselWrapper.PeselIsValid(numer, pustyJestPrawidlowy));
    }
    #endregion NumeryIdentyfikacyjne

    #region [.date.]
    /// <summary>
    /// Rejects years outside 1..9999, months outside 1..12 and days outside 1..31 before DaysInMonth,
    /// which would throw on an out-of-range year or month.
    /// </summary>
    public bool DateIsValid(int year, int month, int day)
    {
      if (year <= 0 || year > 9999)
      {
        return false;
      }
      if (month < 1)
      {
        return false;
      }
      else
      if (month > 12)
      {
        return false;
      }
      if (day < 1)
      {
        return false;
      }
      else
      if (day > 31)
      {
        return false;
      }
      // DaysInMonth accounts for leap years, so day 29 in month 2 passes for year 2000 but not for
      // 1900.
      int daysInMonth = System.DateTime.DaysInMonth(year, month);
      return (day <= daysInMonth);
    }

    public bool DateIsValid(string year, string month, string day)
    {
      int y, m, d;

      // A part that is null, blank or not an integer, such as "12a", makes the date invalid
      // without throwing an exception.
      if (!(int.TryParse(year, out y) && int.TryParse(month, out m)))
      {
        return false;
      }
      if (int.TryParse(day, out d))
      {
        return (DateIsValid(y, m, d));
      }
      return false;
    }
    #endregion [.date.]

    #region [.bank account.]
    public bool BankAccountNumberIsValid(string bankAccountNumber)
    {
      return (BankAccountNumberValidator.IsValid(bankAccountNumber));
    }

    public bool BankAccountNumberIsValid(string bankAccountNumber, bool emptyIsValid)
    {
      return (BankAccountNumberValidator.IsValid(bankAccountNumber, emptyIsValid));
    }
    #endregion
  }
}
