using System.Data;

namespace Common
{
    public class Utility
    {
        /// <summary>
        /// Doubles the single quotes of a value spliced into SQL
        /// </summary>
        public static string CleanString(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Links a child row to its master: sets the link column and SlNo, and copies from the
        /// master the common columns that the child has and leaves empty
        /// </summary>
        public static void FillLink(DataRow child, DataRow master, string linkColumn, string linkValue, int slNo)
        {
            child[linkColumn] = linkValue;
            child["SlNo"] = slNo;
            foreach (string column in new string[] { "LocID", "EDt", "PhID", "TNo" })
            {
                if (child.Table.Columns.Contains(column) && master.Table.Columns.Contains(column)
                    && child[column].ToString() == string.Empty)
                {
                    child[column] = master[column];
                }
            }
        }
    }
}
