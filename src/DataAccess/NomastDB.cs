using System;
using System.Data;
using Common.Model;

namespace DataAccess
{
    /// <summary>
    /// Number series (NoMast) and their counters (NoCounter)
    /// </summary>
    public class NomastDB
    {
        /// <summary>
        /// Takes the next number of the series for the location and section inside tran, so that
        /// two saves never share one
        /// </summary>
        public Number newBillNo(string noMastId, string locId, string secId, string pFix, string sFix,
                                DateTime dt, IDbTransaction tran, DataBase dataBase)
        {
            object lastNo = dataBase.executeScalar(tran,
                "INSERT INTO NoCounter (NoMastId, LocId, SecId, LastNo) VALUES (@p0, @p1, @p2, 1)" +
                " ON CONFLICT (NoMastId, LocId, SecId) DO UPDATE SET LastNo = NoCounter.LastNo + 1 RETURNING LastNo",
                noMastId, locId, secId);
            Number number = new Number();
            number.pPfix = pFix;
            number.vcNo = Convert.ToInt32(lastNo);
            number.sPfix = sFix;
            number.no = pFix + number.vcNo + sFix;
            return number;
        }

        /// <returns>false when another live row of the table, of the same series and the same
        /// year of dtField, has the number</returns>
        public bool validateMannualNo(DataRow row, DataTable table, string noField, string dtField,
                                      IDbTransaction tran, DataBase dataBase)
        {
            string idColumn = table.PrimaryKey[0].ColumnName;
            object count = dataBase.executeScalar(tran,
                "SELECT COUNT(*) FROM " + table.TableName + " WHERE " + noField + " = @p0 AND NoMastId = @p1" +
                " AND EXTRACT(YEAR FROM " + dtField + ") = @p2 AND R = 0 AND " + idColumn + " <> @p3",
                row[noField].ToString(), row["NoMastId"].ToString(), Convert.ToDateTime(row[dtField]).Year,
                row[idColumn].ToString());
            return Convert.ToInt64(count) == 0;
        }
    }
}
