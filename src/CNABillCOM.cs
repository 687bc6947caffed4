/*
 * Saves a consignment bill dataset inside one read-committed transaction. post prepares the
 * dataset and builds a lock list from ConsRefDet, then opens a connection and transaction. It runs
 * tranValidate, which locks the listed items and checks physical stock at the bill's location for
 * updates and deletes. CNABillDB.post then writes the data, and its result decides commit or
 * rollback.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Common;
using DataAccess;
using Consign.DAL;
using Consign.DS;

namespace Consign
{
    public class CNABillCOM
    {
        internal CNABillCOM()
        {
        }

        public bool post(CNABillDS cNABillDS, ErrorData errorData, EntryEnum entry)
        {
            bool status = false;
            DataBase database = new DataBase();
            IDbTransaction tran = null;
            CNABillDB cNABillDB = new CNABillDB();

            try
            {
                //update the dataset for padding the dates for SQL server
                database.prepareDsForUpdation(cNABillDS, "ConsABillM", entry);

                //do validation part
                TranDB tranDB = new TranDB();
                // Computed before any connection exists, from the ConsRefDet table and the entry
                // kind.
                string lockConsItemIDString = tranDB.getLockConsItemIDList(cNABillDS.Tables["ConsRefDet"], entry);

                using (IDbConnection connection = database.GetConnection())
                {
                    tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                    //if tranValidate failed return the function 
                    if (!tranValidate(cNABillDS, errorData, tran, database, entry, lockConsItemIDString))
                    {
                        tran.Rollback();
                        tran.Dispose();
                        return false;
                    }
                    status = cNABillDB.post(cNABillDS, entry, tran, database);

                    if (status == true)
                    {
                        tran.Commit();
                    }
                    else
                    {
                        tran.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one during validation, leaves as a DALException that
                // carries the dataset. The message keeps the original text, so "Timeout expired"
                // becomes "Timeout expired [Updatefailure]".
                throw new DALException(ex.Message + " [Updatefailure]", ex, cNABillDS);
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }

            return status;
        }
        private bool tranValidate(CNABillDS cNABillDS, ErrorData errorData, IDbTransaction tran,
           DataBase dataBase, EntryEnum entry, string lockConsItemIDString)
        {
            // New bills skip both the item lock and the stock check, so validation always passes
            // on insert.
            if (entry == EntryEnum.Insert)
                return true;
            TranDB.lockConsItem(dataBase, tran, lockConsItemIDString);

            bool valid = true;
            ConsignHelper consignHelper = new ConsignHelper();
            valid = consignHelper.cnPhysicalStockValidate(cNABillDS, errorData, tran, dataBase, entry,
                cNABillDS.Tables["ConsABillM"].Rows[0]["LocId"].ToString());
            return valid;
        }

    }

}
