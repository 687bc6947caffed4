/*
 * Saves a consignment note dataset the same way: one read-committed transaction, a lock list built
 * from ConsRefDet, validation, then CNDNoteDB.post, whose result picks commit or rollback. Unlike
 * the bill path, tranValidate locks the listed items and checks physical stock for every entry
 * kind, inserts included.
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
    public class CNDNoteCOM
    {
        internal CNDNoteCOM()
        {
        }

        public bool post(CNDNoteDS cNDNoteDS, ErrorData errorData, EntryEnum entry)
        {
            bool status = false;
            DataBase database = new DataBase();
            IDbTransaction tran = null;
            CNDNoteDB cNDNoteDB = new CNDNoteDB();

            try
            {
                //update the dataset for padding the dates for SQL server
                database.prepareDsForUpdation(cNDNoteDS, "ConsABillM", entry);

                //do validation part
                TranDB tranDB = new TranDB();
                string lockConsItemIDString = tranDB.getLockConsItemIDList(cNDNoteDS.Tables["ConsRefDet"], entry);

                using (IDbConnection connection = database.GetConnection())
                {
                    tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                    //if tranValidate failed return the function 
                    if (!tranValidate(cNDNoteDS, errorData, tran, database, entry, lockConsItemIDString))
                    {
                        tran.Rollback();
                        tran.Dispose();
                        return false;
                    }
                    status = cNDNoteDB.post(cNDNoteDS, entry, tran, database);

                    if (status == true)
                    {
                        // A false result from CNDNoteDB.post rolls back every write made in this
                        // transaction, and post then returns false.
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
                throw new DALException(ex.Message + " [Updatefailure]", ex, cNDNoteDS);
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }

            return status;
        }

        private bool tranValidate(CNDNoteDS cNDNoteDS, ErrorData errorData, IDbTransaction tran,
            DataBase dataBase, EntryEnum entry, string lockConsItemIDString)
        {
            // Runs before the stock check, so the listed items are locked within this transaction
            // while stock is validated. This happens for inserts as well.
            TranDB.lockConsItem(dataBase, tran, lockConsItemIDString);

            bool valid = true;
            ConsignHelper consignHelper = new ConsignHelper();
            // LocId comes from the first ConsABillM row, so the note dataset must carry that
            // header table with a row. An empty table throws, and post rethrows the error as a
            // DALException with " [Updatefailure]" appended.
            valid = consignHelper.cnPhysicalStockValidate(cNDNoteDS,errorData, tran, dataBase, entry,
                cNDNoteDS.Tables["ConsABillM"].Rows[0]["LocId"].ToString());
            return valid;

        }
    }

}
