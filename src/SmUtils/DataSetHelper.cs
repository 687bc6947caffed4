/*
 * Builds a grouped summary table from a DataTable in memory. The field list fixes the output
 * columns and which of them are summed. Each source row that passes the filter is keyed by its
 * group-by values, and it either starts a new output row or adds into the row already made for its
 * key.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SmUtils
{
    public class DataSetHelper
    {
        /// <summary>
        /// Groups the current rows of the source that pass rowFilter by the groupBy columns, into a
        /// new table: a plain field takes the group's value, "sum(Col) Alias" the group's sum
        /// </summary>
        public DataTable SelectGroupByInto(string tableName, DataTable sourceTable, string fieldList,
                                           string rowFilter, string groupBy)
        {
            DataTable table = new DataTable(tableName);
            List<string> sourceColumns = new List<string>();
            List<bool> sums = new List<bool>();
            // Each entry is either a plain column name or "sum(Col) Alias". For "sum(Qty) TotQty"
            // the source column is Qty and the output column is TotQty, while a plain "Party"
            // serves as both.
            foreach (string field in fieldList.Split(','))
            {
                string text = field.Trim();
                bool isSum = text.StartsWith("sum(", StringComparison.OrdinalIgnoreCase);
                string column = isSum ? text.Substring(4, text.IndexOf(')') - 4).Trim() : text;
                string alias = isSum ? text.Substring(text.IndexOf(')') + 1).Trim() : text;
                table.Columns.Add(alias, sourceTable.Columns[column].DataType);
                sourceColumns.Add(column);
                sums.Add(isSum);
            }

            string[] groupColumns = groupBy.Split(',');
            Dictionary<string, DataRow> groups = new Dictionary<string, DataRow>();
            foreach (DataRow row in sourceTable.Select(rowFilter))
            {
                // The separator after each value keeps keys apart when values run together:
                // without it, "A" then "BC" and "AB" then "C" would both give "ABC".
                string key = string.Empty;
                foreach (string column in groupColumns)
                    key += row[column.Trim()].ToString() + "\u0001";

                DataRow groupRow;
                if (!groups.TryGetValue(key, out groupRow))
                {
                    // Plain fields take the value of the group's first row, and sums start at
                    // zero.
                    groupRow = table.NewRow();
                    for (int i = 0; i < sourceColumns.Count; i++)
                        groupRow[i] = sums[i] ? (object)0 : row[sourceColumns[i]];
                    table.Rows.Add(groupRow);
                    groups.Add(key, groupRow);
                }
                for (int i = 0; i < sourceColumns.Count; i++)
                {
                    // Every row, the group's first one included, adds into its sums, and nulls are
                    // skipped. For Party and Qty rows (A,2), (B,5), (A,3), the result is A 5 and B
                    // 5.
                    if (sums[i] && !row.IsNull(sourceColumns[i]))
                        groupRow[i] = Convert.ToDecimal(groupRow[i]) + Convert.ToDecimal(row[sourceColumns[i]]);
                }
            }
            return table;
        }
    }
}
