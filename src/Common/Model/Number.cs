namespace Common.Model
{
    /// <summary>
    /// Number holds a bill number of a number series and how the series is entered
    /// </summary>
    public class Number
    {
        #region Private members for class attributes
        private int _NoEntryType;
        private string _No;
        private string _PPfix;
        private int _VcNo;
        private string _SPfix;
        #endregion

        #region Public Interface
        /// <summary>
        /// 0 for an automatic series, 1 for a manual one
        /// </summary>
        public int noEntryType
        {
            get { return _NoEntryType; }
            set { _NoEntryType = value; }
        }

        /// <summary>
        /// The whole number: prefix, voucher number and suffix
        /// </summary>
        public string no
        {
            get { return _No; }
            set { _No = value; }
        }

        public string pPfix
        {
            get { return _PPfix; }
            set { _PPfix = value; }
        }

        public int vcNo
        {
            get { return _VcNo; }
            set { _VcNo = value; }
        }

        public string sPfix
        {
            get { return _SPfix; }
            set { _SPfix = value; }
        }
        #endregion
    }
}
