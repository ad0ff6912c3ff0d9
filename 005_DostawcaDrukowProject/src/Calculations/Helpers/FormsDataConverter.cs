/*
 * Turns text into dates. CreateDate builds a date from separate year, month and day strings only
 * after the supplied validator accepts them, and returns null otherwise. The two text methods hand
 * a whole date string to the Druk parser or to its test counterpart.
 */
namespace DostawcaDrukowProject.Calculations.Helpers
{
  using DostawcaDrukowProject.Calculations.Interfaces;
  using DrukProject;
  using System;

  public class FormsDataConverter: IFormsDataConverter
  {
    public DateTime? CreateDate(string year, string month, string day, IFormsDataValidator formsDataValidator)
    {
      DateTime date;

      // The validator runs first so that Int32.Parse and the DateTime constructor below do not
      // throw, provided it rejects unparsable or out-of-range parts the way FormsDataValidator
      // does; for example, year 1, month 2, day 30 yields null.
      if (formsDataValidator.DateIsValid(year, month, day))
      {
        int dataRok = Int32.Parse(year);
        int dataMiesiac = Int32.Parse(month);
        int dataDzien = Int32.Parse(day);

        #region [.data.]

        date = new DateTime(dataRok, dataMiesiac, dataDzien);
        return (date);
        #endregion [.data.]
      }
      else
      {
        return null;
      }
    }

    #region [.data.]
    public DateTime TextToDateTime(string dateTimeAsText)
    {
      return (Druk.DataParsuj(dateTimeAsText));
    }

    public bool TextToDateTimeTest(string dateTimeAsText)
    {
      return (Druk.DataParsujTest(dateTimeAsText));
    }
    #endregion [.data.]
  }
}
