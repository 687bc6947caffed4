using System;
using System.Data;
using Common;

namespace BusinessRules
{
    public class BusinessHelper
    {
        /// <returns>a new unique id for a row of the table</returns>
        public static string NewPrimaryID(string tableName)
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Logical delete: R = 1 on the master row and on every row of the tables that carry
        /// idColumn; the save then writes them as updates
        /// </summary>
        public static void FillDeleteFlag(DataSet ds, string masterTable, string idColumn)
        {
            foreach (DataTable table in ds.Tables)
            {
                if ((string.Compare(table.TableName, masterTable, true) == 0 || table.Columns.Contains(idColumn))
                    && table.Columns.Contains("R"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted)
                            row["R"] = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Records the message in errorData
        /// </summary>
        /// <returns>false, the status of the refused save</returns>
        public static bool logerror(string key, string message, ErrorData errorData)
        {
            errorData.isError = true;
            errorData.errorMessages.Add(message);
            return false;
        }
    }
}
