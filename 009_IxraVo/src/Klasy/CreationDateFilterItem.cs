/*
 * Holds one entry of a creation-date filter: an id with display text, an optional date, and two
 * flags saying whether the date or only its year is compared. The constants supply the ids and
 * texts of the fixed entries, and the class itself only stores values.
 */
using System;

namespace IxraVo.Klasy
{
    public class CreationDateFilterItem
    {
        #region Constants

        // The ids and texts of the fixed entries the module's year filter lists beside the years (OknoModulEDeklaracje);
        // the ids differ from every year's id.
        public const string AllMonthsValue = "ALL";
        public const string CurrentYearValue = "CURRENT_YEAR";
        public const string CurrentYearText = "Bieżący rok";
        public const string Last12MonthsValue = "LAST_12_MONTHS";
        public const string Last12MonthsText = "Ostatnie 12 miesięcy";

        #endregion

        #region Fields

        private string _id;
        private string _text;
        /// <summary>
        /// Nullable, so an item can carry no date at all.
        /// </summary>
        private DateTime? _date;
        private bool _compareDate;
        private bool _compareYear;

        #endregion


        #region Properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public bool CompareDate
        {
            get { return _compareDate; }
            set { _compareDate = value; }
        }

        public bool CompareYear
        {
            get { return _compareYear; }
            set { _compareYear = value; }
        }

        #endregion


        #region ctor

        public CreationDateFilterItem()
        {
            // Sets the values the fields would default to anyway, so a new item has no id, text or
            // date, and neither flag is set.
            _id = _text = null;
            _date = null;
            _compareDate = _compareYear = false;
        }

        #endregion
    }
}
