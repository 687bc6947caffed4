using System.Data;
using DataAccess;

namespace BusinessRules
{
    /// <summary>
    /// Entries of the AllMast table (bill groups and bill types)
    /// </summary>
    public class Allmast
    {
        /// <returns>the NoMastId (number series) of the entry</returns>
        public string getNOID(string allMastId)
        {
            object noMastId = new DataBase().executeScalar(null, "SELECT NoMastId FROM AllMast WHERE AllMastId = @p0", allMastId);
            return noMastId == null ? string.Empty : noMastId.ToString();
        }

        /// <returns>the AllMast row of the entry</returns>
        public DataSet getByID(string allMastId)
        {
            return new DataBase().executeDataset("SELECT * FROM AllMast WHERE AllMastId = @p0", allMastId);
        }
    }
}
