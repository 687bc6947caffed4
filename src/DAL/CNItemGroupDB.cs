/*
 * Reads and writes item-group rows in the ConsItem table, where groups are the rows with TYPE = 1.
 * post saves a CNItemDS in one read-committed transaction: a duplicate-name check, change
 * tracking, then the update and commit. The read methods each open their own connection without a
 * transaction and either return a DataSet or fill the one passed in.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using DataAccess;
using Common;
using Consign.DS;
using Consign.DAL;
using BusinessRules;

namespace Consign.DAL
{
    class CNItemGroupDB
    {
        public bool post(CNItemDS cNItemDS, EntryEnum entry)
        {
            DataBase database = new DataBase();
            IDbTransaction tran = null;
            try
            {
                //update the dataset for padding the dates for SQL server
                database.prepareDsForUpdation(cNItemDS, "ConsItem", entry);

                using (IDbConnection connection = database.GetConnection())
                {
                    tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                    // A name clash aborts the save by throwing, so post either returns true or
                    // throws and never returns false. The finally block disposes the uncommitted
                    // transaction.
                    if (!tranValidate(cNItemDS, entry, tran, database))
                        throw new Exception("DUPLICATE ITEM GROUP NAME");

                    //tracking information
                    database.TrackUpdate(cNItemDS, entry, tran, "ConsItem", "ConsItemId");

                    // Tracking is written before the data update and both use tran, so if either
                    // fails, nothing from this transaction is committed.
                    database.UpdateDataset(cNItemDS, entry, tran, "ConsItem", "ConsItemId");
                    tran.Commit();

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        public void fillByID(CNItemDS cNItemDS, string consItemId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(cNItemDS, connection, "ConsItemId", consItemId);
            }
        }

        /// <summary>
        /// Checks only the first ConsItem row's ItName against stored groups. On insert, any
        /// existing match fails. On update, a match passes only if it is the row being saved:
        /// saving ConsItemId "A1" named "Bolts" fails when "Bolts" already belongs to "B7".
        /// </summary>
        private bool tranValidate(CNItemDS cNItemDS, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            bool valid = true;

            // check ItName duplication
            DataRow itRow = cNItemDS.Tables["ConsItem"].Rows[0];
            string consItemMIdTran = getConsItemIdTran(itRow["ItName"].ToString(), tran, dataBase);
            if (!string.IsNullOrEmpty(consItemMIdTran))
            {
                if (entry == EntryEnum.Insert)
                    valid = false;
                else if (!consItemMIdTran.Equals(itRow["ConsItemId"].ToString()))
                    valid = false;
            }
            return valid;
        }

        private string getConsItemIdTran(string itname, IDbTransaction tran, DataBase dataBase)
        {
            string sqlCmd = "SELECT ConsItemId FROM ConsItem WHERE ItName ='" + Common.Utility.CleanString(itname) + "' AND TYPE = 1 AND R = 0 AND T = 0";
            Object obj = dataBase.ExecuteScalar(tran, CommandType.Text, sqlCmd);
            // A missing row or a NULL id becomes an empty string, which tranValidate reads as no
            // duplicate.
            if (obj != null && obj != System.DBNull.Value)
                return obj.ToString();
            return string.Empty;

        }
        /// <summary>
        /// filterCondiString is placed after a trailing AND, so it must be a complete SQL condition
        /// such as "ItName LIKE 'B%'". Newest rows come first by TNO.
        /// </summary>
        public DataSet getCNItemGroupList(string filterCondiString)
        {
            string cmdText = "SELECT ConsItemID, ItName , UN, MID " +
                " FROM ConsItem " + Common.Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND TYPE = 1 AND " + filterCondiString + " ORDER BY TNO DESC";

            DataSet dsConsItemList;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsConsItemList = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsConsItemList;
        }
        public DataSet getEntityProperty(string consItemId)
        {
            string cmdText =
                "SELECT ConsItem.* FROM ConsItem " + Common.Settings.dbNoLockString +
                " WHERE ConsItem.R = 0  AND ConsItem.ConsItemId = '" + (consItemId ?? string.Empty).Replace("'", "''") + "'";

            DataSet dsConsitm;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsConsitm = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsConsitm;
        }

        public DataSet getCNItemGroups()
        {
            // Uses the same group filter as getCNItemGroupList but takes no caller condition, and
            // returns only id and name sorted by name.
            string cmdText = "SELECT ConsItemID, ItName FROM ConsItem " + Common.Settings.dbNoLockString + 
                " WHERE R = 0 AND T = 0 AND TYPE = 1 ORDER BY ItName";

            DataSet dsCNItemGroup;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsCNItemGroup = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsCNItemGroup;
        }

    }
}
