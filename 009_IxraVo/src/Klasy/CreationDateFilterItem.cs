using System;

namespace IxraVo.Klasy
{
    public class CreationDateFilterItem
    {
        #region Fields

        private string _id;
        private string _text;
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

        /// <summary>
        /// CompareDate and CompareYear are independent flags; nothing here stops both from being
        /// set.
        /// </summary>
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

        /// <summary>
        /// The default item has no date and both comparison flags off.
        /// </summary>
        public CreationDateFilterItem()
        {
            _id = _text = null;
            _date = null;
            _compareDate = _compareYear = false;
        }

        #endregion
    }
}
