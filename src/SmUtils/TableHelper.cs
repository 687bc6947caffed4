using System.Data;

namespace SmUtils
{
    public class TableHelper
    {
        /// <summary>
        /// Deletes every row of the table not yet deleted
        /// </summary>
        public static void deleteRows(DataTable table)
        {
            deleteRows(table.Select());
        }

        /// <summary>
        /// Deletes every row not yet deleted
        /// </summary>
        public static void deleteRows(DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                    row.Delete();
            }
        }
    }
}
