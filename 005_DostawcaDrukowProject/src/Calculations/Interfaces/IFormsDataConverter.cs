/*
 * Declares date conversion from text, or from year, month and day strings with an
 * IFormsDataValidator passed in.
 */
using System;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface IFormsDataConverter
    {
        DateTime? CreateDate(string year, string month, string day, IFormsDataValidator formsDataValidator);

        DateTime TextToDateTime(string dateTimeAsText);

        bool TextToDateTimeTest(string dateTimeAsText);
    }
}
