using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// ErrorData carries the error flag and the error messages of a refused save back to the caller
    /// </summary>
    public class ErrorData
    {
        #region Private members for class attributes
        private bool _IsError;
        private List<string> _ErrorMessages = new List<string>();
        #endregion

        #region Public Interface
        /// <summary>
        /// true once an error has been logged
        /// </summary>
        public bool isError
        {
            get { return _IsError; }
            set { _IsError = value; }
        }

        /// <summary>
        /// The messages logged, in order
        /// </summary>
        public List<string> errorMessages
        {
            get { return _ErrorMessages; }
        }
        #endregion
    }
}
