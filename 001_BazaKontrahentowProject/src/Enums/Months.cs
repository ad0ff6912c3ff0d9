/*
 * Lists the twelve calendar months plus ALL, each with a Polish display text in its Description
 * attribute. January to December hold 1 to 12, the same numbers DateTime.Month returns.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum Months
    {
        /// <summary>
        /// ALL uses 0, which lies outside the 1–12 month range and so never matches a real month.
        /// </summary>
        [Description("wszystkie miesiące")]
        ALL = 0,
        [Description("styczeń")]
        January = 1,
        [Description("luty")]
        February = 2,
        [Description("marzec")]
        March = 3,
        [Description("kwiecień")]
        Aprill = 4,
        [Description("maj")]
        May = 5,
        [Description("czerwiec")]
        June = 6,
        [Description("lipiec")]
        July = 7,
        [Description("sierpień")]
        August = 8,
        [Description("wrzesień")]
        September = 9,
        [Description("październik")]
        October = 10,
        [Description("listopad")]
        November = 11,
        [Description("grudzień")]
        December = 12,
    }
}
