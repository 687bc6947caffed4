/*
 * Business layer for consignment bill records held in a CNDNoteDS. Insert and update first prepare
 * the ConsABillM header row with setData, then run validate, then pass the dataset to
 * CNDNoteCOM.post with the entry type. setData fills number settings, the bill number and account
 * ids on the header. It then rebuilds the ConsRefDet rows from ConsRef_F so they match the header,
 * which is why it must run before posting. Delete only flags rows through
 * BusinessHelper.FillDeleteFlag and posts, and the remaining methods pass an id or filter to
 * CNDNoteDB or CNABillDB and return what they load.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Common;
using DataAccess;
using BusinessRules;
using Consign.DS;
using Consign.DAL;
using SmUtils;

namespace Consign
{
    public class CNDNote
    {
        /// <summary>Insert a row in the CSMDNote table.</summary>
        /// <param name="cNDNote">Table to process.</param>
        public bool insert(CNDNoteDS cNDNoteDS, ErrorData errorData)
        {
            // Must run before validate and post, because it fills NoMastId, noEntryType, BillNo
            // and the account ids and regenerates ConsRefDet, and the posted dataset depends on
            // all of these.
            setData(cNDNoteDS, EntryEnum.Insert);
            bool valid = validate(cNDNoteDS, errorData, EntryEnum.Insert);
            CNDNoteCOM cNDNoteCOM = new CNDNoteCOM();
            if (valid)
            {
                valid = cNDNoteCOM.post(cNDNoteDS, errorData, EntryEnum.Insert);
            }
            return valid;
        }


        /// <summary>Update a CSMDNote</summary>
        /// <remarks>
        /// Use this procedure when all values for the row are not available.  This 
        /// procedure will check for the latest changes in the database before updating.
        /// </remarks>
        /// <param name="cNDNote">Table with updates.</param>
        /// <returns>true if update successful</returns>
        public bool update(CNDNoteDS cNDNoteDS, ErrorData errorData)
        {
            // Unlike insert, this path does not refresh noEntryType, so the value already on the
            // row decides whether BillNo is rebuilt.
            setData(cNDNoteDS, EntryEnum.Modify);
            bool valid = validate(cNDNoteDS, errorData, EntryEnum.Modify);
            if (valid)
            {
                CNDNoteCOM cNDNoteCOM = new CNDNoteCOM();
                valid = cNDNoteCOM.post(cNDNoteDS, errorData, EntryEnum.Modify);
            }

            return valid;
        }
        /// <summary>Delete a CSMDNote</summary>
        /// <remarks>
        /// This procedure will attempt to reequest the row to the database using the 
        /// individual parameters passed to this procedure to match against the value 
        /// in the database.
        /// </remarks>
        public bool delete(CNDNoteDS cNDNoteDS, ErrorData errorData)
        {
            // valid starts true, so the delete branch always runs and a false result can only come
            // from the try block.
            bool valid = true;
            if (valid)
            {
                try
                {
                    // Flags rows for deletion, keyed by ConsABillM and ConsABillMId, before
                    // posting with EntryEnum.Delete. setData is not called, so ConsRefDet is not
                    // rebuilt on delete.
                    BusinessHelper.FillDeleteFlag(cNDNoteDS, "ConsABillM", "ConsABillMId");
                    CNDNoteCOM cNDNoteCOM = new CNDNoteCOM();
                    valid = cNDNoteCOM.post(cNDNoteDS, errorData, EntryEnum.Delete);
                }
                catch (Exception e)
                {
                    // Any exception from flagging or posting becomes the value
                    // BusinessHelper.logerror returns, with its message recorded in errorData.
                    valid = BusinessHelper.logerror(string.Empty, e.Message, errorData);
                }
            }
            return valid;
        }

        public  bool postAnyWay(CNDNoteDS cNDNoteDS, EntryEnum entry)
        {
            // Posts through DataBase.postanyway with no setData or validate step. Any exception
            // yields false and nothing is written to an ErrorData.
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(cNDNoteDS, entry);
                return true;
            }
            catch { return false; }
        }

        private void setData(CNDNoteDS cNDNoteDS, EntryEnum entry)
        {
            // Only the first ConsABillM row is prepared, so the table must hold at least one row
            // or the indexer throws.
            DataRow myConsABillMRow = cNDNoteDS.Tables["ConsABillM"].Rows[0];

            //NoMID from VcTypeSubId
            Allmast allMast = new Allmast();
            // NoMastId is looked up from VcTypeSubId on every call, so changing VcTypeSubId
            // changes NoMastId and, on insert, the number configuration read below.
            myConsABillMRow["NoMastId"] = allMast.getNOID(myConsABillMRow["VcTypeSubId"].ToString());

            // if it is nullable else evil cast exception will come

            if (myConsABillMRow["AcHeadId"].ToString() == string.Empty)
                myConsABillMRow["AcHeadId"] = System.DBNull.Value;
            // As with AcHeadId above, an empty AcSubId is stored as DBNull. DBNull itself also
            // matches, since its ToString is an empty string.
            if (myConsABillMRow["AcSubId"].ToString() == string.Empty)
                myConsABillMRow["AcSubId"] = System.DBNull.Value;

            // noEntryType is read from the number configuration only on insert, using NoMastId and
            // the bill date. Dt must parse with DateTime.Parse, or the exception reaches the
            // caller.
            if (entry == EntryEnum.Insert)
            {
                Nomast nomast = new Nomast();
                Common.Model.Number number = nomast.getNoConfig(myConsABillMRow["NoMastId"].ToString(), 
                    DateTime.Parse(myConsABillMRow["Dt"].ToString()));
                myConsABillMRow["noEntryType"] = number.noEntryType;
            }

            // For noEntryType 1, BillNo is built from trimmed parts: Pfix " CN", VcNo "12 " and
            // Sfix "" give "CN12". Any other type leaves BillNo as it is.
            if (myConsABillMRow["noEntryType"].ToString() == "1")
            {
                /* Session ID is not taken into consideration so that there wont be any
                   difference in invoice numbers between two sessions */
                myConsABillMRow["BillNo"] = myConsABillMRow["Pfix"].ToString().Trim() + myConsABillMRow["VcNo"].ToString().Trim() + myConsABillMRow["Sfix"].ToString().Trim();
            }

            Account account = new Account();
            // For a cash account, head and sub ids are both set to AcMastId, overriding any DBNull
            // set above. This happens before ConsRefDet is built so the detail rows copy the final
            // ids. AcmastId and AcMastId reach the same column because DataTable column lookup
            // falls back to ignoring case.
            if (account.getAcActIdByID(myConsABillMRow["AcmastId"].ToString()) == "#ACACTCASH")
            {
                myConsABillMRow["AcHeadId"] = myConsABillMRow["AcMastId"];
                myConsABillMRow["AcSubId"] = myConsABillMRow["AcMastId"];
            }

            //update ConsRefDet table =====================
            setdatatoConsRefDet(cNDNoteDS, myConsABillMRow, entry);
        }

        private void setdatatoConsRefDet(CNDNoteDS cNDNoteDS, DataRow myConsABillMRow, EntryEnum entry)
        {
            // Slno counts only rows actually copied and becomes the 1-based line number. With
            // three ConsRef_F rows where the second is deleted, the copies get 1 and 2.
            int Slno = 0;
            DataRow myConsABillAddRow = cNDNoteDS.Tables["ConsABillAdd"].Rows[0];
            // Existing ConsRefDet rows are removed first, so each call rebuilds the detail from
            // ConsRef_F instead of adding to it.
            TableHelper.deleteRows(cNDNoteDS.Tables["ConsRefDet"]);

            foreach (DataRow dRow in cNDNoteDS.Tables["ConsRef_F"].Rows)
            {
                // Deleted ConsRef_F rows are skipped, since reading their current values would
                // throw DeletedRowInaccessibleException.
                if (dRow.RowState != DataRowState.Deleted)
                {
                    Slno++; 
                    DataRow newRow = cNDNoteDS.Tables["ConsRefDet"].NewRow();
                    // Each copied line asks BusinessHelper for a new ConsRefDet key instead of
                    // keeping one from the removed rows.
                    newRow["ConsRefDetId"] = BusinessHelper.NewPrimaryID("ConsRefDet");
                    newRow["ConsRef_FId"] = dRow["ConsRef_FId"];
                    newRow["ConsItemId"] = dRow["ConsItemId"];
                    newRow["Dt"] = myConsABillMRow["Dt"];
                    newRow["AcmastId"] = myConsABillMRow["AcmastId"];
                    newRow["AcHeadId"] = myConsABillMRow["AcHeadId"];
                    newRow["AcSubId"] = myConsABillMRow["ACSubId"];
                    newRow["Qty"] = dRow["Qty"];
                    newRow["UnitId"] = dRow["UnitId"];
                    newRow["Tqty"] = dRow["Tqty"];
                    newRow["TUnitId"] = dRow["TUnitId"];
                    newRow["Rate"] = dRow["Rate"];
                    // Lines are written as sales movements: Qty and TQty go to SalesQty and
                    // SalesTQty, while PurchQty, PurchTQty and MkRate are zero.
                    newRow["MkRate"] = 0;
                    newRow["RatePer"] = dRow["RatePer"];
                    newRow["PurchQty"] = 0;
                    newRow["SalesQty"] = dRow["Qty"];
                    newRow["PurchTQty"] = 0;
                    newRow["SalesTQty"] = dRow["TQty"];
                    newRow["LocId"] = myConsABillMRow["LocId"];
                    newRow["RefNo"] = dRow["RefNo"];
                    newRow["ConsRackID"] = dRow["ConsRackID"];
                    newRow["ConsRefMId"] = dRow["ConsRefMId"];
                    // FillLink ties the detail row to the header through ConsABillMId and the
                    // running Slno.
                    Common.Utility.FillLink(newRow, myConsABillMRow, "ConsABillMId", myConsABillMRow["ConsABillMId"].ToString(), Slno);  
                    cNDNoteDS.Tables["ConsRefDet"].Rows.Add(newRow);
                }
            }

        }

        private bool validate(CNDNoteDS cNDNoteDS, ErrorData errorData, EntryEnum entry)
        {
            // No rule is checked and nothing is added to errorData, so insert and update always go
            // on to post.
            bool valid = true;

            return valid;
        }

        /// <summary>
        /// Usd in reports
        /// </summary>
        /// <param name="cNDNote"></param>
        /// <param name="consABillMId"></param>
        public  void fillByID(CNDNoteDS cNDNoteDS, string consABillMId)
        {
            CNDNoteDB cNDNoteDB = new CNDNoteDB();
            cNDNoteDB.fillByID(cNDNoteDS, consABillMId);
        }

        public  DataSet getentityproperty(string consABillMId)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getentityproperty(consABillMId);
        }

        public  DataSet getCnItemListByConsABillMId(string consABillMId)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getCnItemListByConsABillMId(consABillMId);
        }

        public DataSet getDNoteList(string filterConditon)
        {
            CNABillDB cNABillDB = new CNABillDB();
            // filterConditon is appended to the SQL after AND as written, so it must be a complete
            // condition on ConsABillM or ConsABillAdd.
            return cNABillDB.getABillList(filterConditon);
        }

        public  DataSet getConsABillsByConsABillMId(string consABillMId)
        {
            CNDNoteDB cNDNoteDB = new CNDNoteDB();
            return cNDNoteDB.getConsABillsByConsABillMId(consABillMId);
        }

        public DataSet getDNote(string consABillMId)
        {
            CNDNoteDB cNDNoteDB = new CNDNoteDB();
            return cNDNoteDB.getDNote(consABillMId);
        }


    }
    
}
