using System.Collections.Generic;
using System.Data;
using Common;
using DataAccess;

namespace Consign.DAL
{
    /// <summary>
    /// Locks the consignment items of a save, so that two saves on one item run one after the other
    /// </summary>
    class TranDB
    {
        /// <returns>the ConsItemIds of the rows, current and original, as a comma separated list</returns>
        public string getLockConsItemIDList(DataTable consRefDet, EntryEnum entry)
        {
            List<string> consItemIds = new List<string>();
            foreach (DataRow row in consRefDet.Rows)
            {
                foreach (DataRowVersion version in new DataRowVersion[] { DataRowVersion.Current, DataRowVersion.Original })
                {
                    if (row.HasVersion(version) && !row.IsNull(row.Table.Columns["ConsItemId"], version)
                        && !consItemIds.Contains(row["ConsItemId", version].ToString()))
                    {
                        consItemIds.Add(row["ConsItemId", version].ToString());
                    }
                }
            }
            return string.Join(",", consItemIds);
        }

        /// <summary>
        /// Locks the ConsItem rows of the list in tran; nothing when the list is empty
        /// </summary>
        public static void lockConsItem(DataBase dataBase, IDbTransaction tran, string lockConsItemIDString)
        {
            if (string.IsNullOrEmpty(lockConsItemIDString))
                return;
            string[] consItemIds = lockConsItemIDString.Split(',');
            string[] names = new string[consItemIds.Length];
            for (int i = 0; i < names.Length; i++)
                names[i] = "@p" + i;
            dataBase.executeScalar(tran, "SELECT COUNT(*) FROM (SELECT ConsItemId FROM ConsItem WHERE ConsItemId IN ("
                + string.Join(", ", names) + ") ORDER BY ConsItemId FOR UPDATE) AS Locked", consItemIds);
        }
    }
}
