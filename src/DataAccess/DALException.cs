using System;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A failed save, carrying the DataSet that was being saved
    /// </summary>
    public class DALException : Exception
    {
        private DataSet _DataSet;

        public DALException(string message, Exception innerException, DataSet dataSet)
            : base(message, innerException)
        {
            _DataSet = dataSet;
        }

        public DataSet dataSet
        {
            get { return _DataSet; }
        }
    }
}
