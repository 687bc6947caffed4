/*
 * Saves a bill-type AllMast record and its AllList rows inside one ReadCommitted transaction. post
 * prepares the dataset, rejects a duplicate name, tracks the update, rebuilds AllList according to
 * the entry type, copies the name into LogMast, sets each term's AdjOrder from Slno, writes both
 * datasets and commits. Any failure surfaces as a DALException. The remaining methods are read
 * queries over AllMast, some joined with BillTypeSet.
 */
using System;
using System.Data;
using Common;
using Consign.DS;
using DataAccess;
using SmUtils;

namespace Consign.DAL
{
    class CNBillSetDB
    {
        /// <summary>
        /// Returns true only after a commit; any exception, including the duplicate-name one, is
        /// rethrown wrapped in a DALException that carries the dataset.
        /// </summary>
        public bool post(CNBillSetDS cNBillSetDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            AllListDS allListDS;
            AllmastDB allmastDB;
            try
            {
                //Prepare the datatable for updation
                dataBase.prepareDsForUpdation(cNBillSetDS, "AllMast", entry);
                allListDS = new AllListDS();
                //Transaction Begins
                using (IDbConnection connection = dataBase.GetConnection())
                {
                    // The duplicate-name check runs inside this transaction, before TrackUpdate
                    // and before any rows are written.
                    tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (!tranValidate(cNBillSetDS, entry, tran, dataBase))
                    {
                        throw new Exception("DUPLICATE BILL TYPE NAME");
                    }
                    dataBase.TrackUpdate(cNBillSetDS, entry, tran, "AllMast", "AllMastId");
                    //Allmast Table Code
                    allmastDB = new AllmastDB();
                    // NEW_ENTRY builds AllList rows from AllMast. MODIFY first loads the record's
                    // existing AllList rows and passes them to TableHelper.deleteRows, then builds
                    // new rows into the same AllListDS. DELETE only does the first step.
                    switch (entry)
                    {
                        case EntryEnum.NEW_ENTRY:
                            allmastDB.prepareAllList(cNBillSetDS.Tables["Allmast"], allListDS);
                            break;
                        case EntryEnum.MODIFY:
                            deleteAllList(cNBillSetDS.Tables["Allmast"].Rows[0]["AllmastId"].ToString(), allListDS);
                            allmastDB.prepareAllList(cNBillSetDS.Tables["Allmast"], allListDS);
                            break;
                        case EntryEnum.DELETE:
                            deleteAllList(cNBillSetDS.Tables["Allmast"].Rows[0]["AllmastId"].ToString(), allListDS);
                            break;
                    }
                    // The first LogMast row's LogDesc takes the AllMast Name, so the dataset must
                    // contain a LogMast row.
                    cNBillSetDS.Tables["LogMast"].Rows[0]["LogDesc"] = cNBillSetDS.Tables["AllMast"].Rows[0]["Name"];
                    foreach (DataRow term in cNBillSetDS.Tables["TermMast"].Rows)
                    {
                        if (term.RowState != DataRowState.Deleted)
                        {
                            // Each live term row gets AdjOrder equal to its Slno; for example,
                            // Slno 3 gives AdjOrder 3.
                            term["AdjOrder"] =term["Slno"];
                        }
                    }

                    // AllMast is written before AllList, both on the same transaction, and the
                    // commit follows only when both succeed.
                    dataBase.UpdateDataset(cNBillSetDS, entry, tran, "AllMast", "AllMastId");
                    dataBase.UpdateDataset(allListDS, entry, tran, "AllList", "AllListId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception e)
            {
                throw new DALException("Updatefailure", e, cNBillSetDS);
            }
            finally
            {
                // The transaction is disposed whether or not it was committed.
                if (tran != null)
                    tran.Dispose();
            }
        }
        public void fillByID(CNBillSetDS cNBillSetDS, string allmastID)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(cNBillSetDS, connection, "AllMastId", allmastID);
            }
        }

        //Methods
        //Tran validate
        private bool tranValidate(CNBillSetDS cNBillSetDS, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            // A name already used by a live AllMast row rejects a new entry. For modify or delete,
            // the check fails only when that row is a different record. For example, renaming
            // record A to a name held by B fails, while re-saving A under its own name passes.
            bool returnValue = true;
            DataRow myAllMastRow = cNBillSetDS.Tables["AllMast"].Rows[0];
            // The same name should not be allowed twice
            string allMastId = getAllMastIdTran(myAllMastRow["Name"].ToString(),
                                                   tran, dataBase);

            if (!string.IsNullOrEmpty(allMastId))
            {
                if (entry == EntryEnum.NEW_ENTRY)
                {
                    returnValue = false;
                }
                else if (!allMastId.Equals(myAllMastRow["AllMastId"].ToString()))
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }
        private string getAllMastIdTran(string name, IDbTransaction tran, DataBase dataBase)
        {
            // The name check is not limited by Type, so a clash with any AllMast row where R = 0
            // and T = 0 counts.
            string queryStr = "SELECT AllMastId FROM AllMast "
                            + "WHERE Name ='" + Utility.CleanString(name) + "' "
                            + "AND R = 0 AND T = 0";
            object allMastId = dataBase.ExecuteScalar(tran, System.Data.CommandType.Text, queryStr);
            // ExecuteScalar gives the first column of the first row; a null or DBNull result means
            // no clash and is returned as an empty string.
            if (allMastId != null && allMastId != System.DBNull.Value)
            {
                return allMastId.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        private void deleteAllList(string allmastId, AllListDS allListDS)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                // Fills allListDS with the AllList rows stored for this AllMastId and then passes
                // them all to TableHelper.deleteRows, so they go into the AllList update that post
                // runs.
                dataBase.FillDatasetByID(allListDS, connection, "AllMastId", allmastId);
            }
            TableHelper.deleteRows(allListDS.Tables["AllList"]);
        }

        public DataSet getCNBillGroups()
        {
            // Selects AllMast rows with TYPE 1 and AllGrpCode '#CN', ordered by Name.
            string queryStr = "SELECT AllMastId,Allgrpcode, Name FROM AllMast "
                          + "WHERE TYPE = 1 AND R = 0 AND T = 0 " 
                          + " AND ALLGRPCODE ='#CN'"
                          + " ORDER BY Name";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
        public DataSet getCNBillTypeList(string filterCondistring)
        {
            // The caller's filter is appended after AND, so it must be a non-empty SQL condition.
            // Results are ordered by TNO descending.
            string queryStr = "SELECT AllMastId,Name FROM AllMast "
                          + "WHERE TYPE = 2 AND R = 0 AND T = 0 "
                          + " AND " + filterCondistring + " ORDER BY TNO DESC";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
        public DataSet getByID(string allmastID)
        {
            // Joins AllMast to BillTypeSet on AllMastId, inserting Settings.dbNoLockString after
            // each table. The id has its quotes doubled, and a null id becomes empty.
            string queryStr = "SELECT  AllMast.AllMastId, AllMast.Name, AllMast.Pfix, AllMast.AllParentId,"
                            + " AllMast.AllActId, AllMast.AllSuperId, AllMast.EntityId, "
                            + " AllMast.NoMastId, AllMast.EntityType, AllMast.SecId, AllMast.NameK, AllMast.AllGrpCode,"
                            + " AllMast.Remarks, BillTypeSet.BillTypeSetId, BillTypeSet.AcmastId,BillTypeSet.IsPrg,"
                            + "BillTypeSet.AllowanySec"
                            + " FROM AllMast "
                            + Settings.dbNoLockString
                            + " INNER JOIN BillTypeSet "
                            + Settings.dbNoLockString
                            + " ON AllMast.AllMastId = BillTypeSet.AllMastId "
                            + " WHERE AllMast.R = 0 AND AllMast.T = 0 AND BillTypeSet.R = 0 "
                            + " AND Allmast.AllmastId ='" + (allmastID ?? string.Empty).Replace("'", "''") + "'";
            DataBase dataBase = new DataBase();

            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet dataSet = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
                return dataSet;
            }
        }
    }
}
