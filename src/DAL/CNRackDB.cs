/*
 * Saves ConsRack records in a ReadCommitted transaction after checking that no other live Type 2
 * rack has the same name, then runs TrackUpdate and UpdateDataset on that transaction. The
 * remaining methods run read queries against ConsRack on their own connections.
 */
using System;
using System.Data;
using DataAccess;
using Common;
using Consign.DS;

namespace Consign.DAL
{
    class CNRackDB
    {
        /// <summary>
        /// Returns true only after a commit; exceptions reach the caller through the catch, and the
        /// transaction is disposed in finally.
        /// </summary>
        public bool post(CNRackDS cNRackDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                //Prepare the datatable for updation
                dataBase.prepareDsForUpdation(cNRackDS, "ConsRack", entry);
                //Transaction Begins
                using (IDbConnection connection = dataBase.GetConnection())
                {
                    tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (!tranValidate(cNRackDS, entry, tran, dataBase))
                    {
                        // This exception is caught by the catch below and rethrown, so the caller
                        // receives this message.
                        throw new Exception("DUPLICATE GODOWN NAME");
                    }
                    // TrackUpdate and UpdateDataset share the transaction, so both are committed
                    // together.
                    dataBase.TrackUpdate(cNRackDS, entry, tran, "ConsRack", "ConsRackId");
                    dataBase.UpdateDataset(cNRackDS, entry, tran, "ConsRack", "ConsRackId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        public void fillByID(CNRackDS cNRackDS, string consRackId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(cNRackDS, connection, "ConsRackId", consRackId);
            }
        }

        //Methods
        //Tran validate
        private bool tranValidate(CNRackDS cNRackDS, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            // The name lookup covers only Type 2 rows where R = 0 and T = 0. A new entry fails on
            // any match, while modify or delete fails only when the match is a different
            // ConsRackId.
            bool returnValue = true;
            DataRow myConsRackRow = cNRackDS.Tables["ConsRack"].Rows[0];
            // The same name should not be allowed twice
            string consRackId = getConsRackIdTran(myConsRackRow["Name"].ToString(),
                                                   tran, dataBase);

            if (!string.IsNullOrEmpty(consRackId))
            {
                if (entry == EntryEnum.NEW_ENTRY)
                {
                    returnValue = false;
                }
                else if (!consRackId.Equals(myConsRackRow["ConsRackId"].ToString()))
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        private string getConsRackIdTran(string name, IDbTransaction tran, DataBase dataBase)
        {
            string queryStr = "SELECT ConsRackId FROM ConsRack "
                            + "WHERE Name ='" + Utility.CleanString(name) + "' "
                            + "AND TYPE = 2 AND R = 0 AND T = 0";
            // A null or DBNull scalar means no rack has that name, and it is returned as an empty
            // string.
            object consRackId = dataBase.ExecuteScalar(tran, System.Data.CommandType.Text, queryStr);
            if (consRackId != null && consRackId != System.DBNull.Value)
            {
                return consRackId.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public DataSet getCNRackList(string filterCondiString)
        {
            // The caller's filter is appended after AND, so it must be a non-empty SQL condition.
            // Rows are ordered by TNO descending.
            string queryStr = "SELECT ConsRackID, Name, ParentId FROM ConsRack "
                            + Settings.dbNoLockString
                            + " WHERE R = 0 AND T = 0 AND TYPE = 2 "
                            + "AND " + filterCondiString + " "
                            + "ORDER BY TNO DESC";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
        public DataSet getEntityProperty(string consRackId)
        {
            // Only R = 0 is checked here, not T. The id has its quotes doubled, and a null id
            // becomes empty.
            string queryStr = "SELECT ConsRack.* "
                            + "FROM ConsRack "
                            + Settings.dbNoLockString
                            + " WHERE ConsRack.R = 0 "
                            + " AND ConsRack.ConsRackId = '" + (consRackId ?? string.Empty).Replace("'", "''") + "'";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
        public DataSet getConsRacks()
        {
            // Unlike getCNRackList, there is no TYPE condition, so every ConsRack row with R = 0
            // and T = 0 is returned, sorted by Name.
            string queryStr = "SELECT ConsRack.ConsRackId,ConsRack.Name "
                          + "FROM ConsRack "
                          + Settings.dbNoLockString
                          + " WHERE ConsRack.R = 0 "
                          + "AND ConsRack.T = 0 "
                          + "ORDER BY ConsRack.Name";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
    }
}
