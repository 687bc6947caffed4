using System;
using Common.Model;
using DataAccess;

namespace BusinessRules
{
    /// <summary>
    /// Number series (NoMast)
    /// </summary>
    public class Nomast
    {
        /// <returns>the configuration of the series: noEntryType 0 automatic, 1 manual</returns>
        public Number getNoConfig(string noMastId, DateTime dt)
        {
            object noEntryType = new DataBase().executeScalar(null, "SELECT NoEntryType FROM NoMast WHERE NoMastId = @p0", noMastId);
            Number number = new Number();
            number.noEntryType = noEntryType == null ? 0 : Convert.ToInt32(noEntryType);
            return number;
        }
    }
}
