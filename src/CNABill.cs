/*
 * Prepares a bill dataset and hands it to CNABillCOM.post to be saved. insert and update run
 * setData, then validate, then post with the matching EntryEnum. delete skips setData and posts
 * with DELETE after FillDeleteFlag. setData completes the first ConsABillM row (NoMastId, blank
 * account ids, number entry type, BillNo, cash-party account ids) and then rebuilds ConsRefDet
 * from the live ConsRef_F lines, reusing or creating one ConsRefM row per item and party. The read
 * methods pass straight through to CNABillDB.
 */
using System.Data;
using Common;
using Common.Model;
using Consign.DS;
using BusinessRules;
using DataAccess;
using Consign.DAL;
using SmUtils;

namespace Consign
{
    public class CNABill
    {
        public bool insert(CNABillDS cNABillDS, ErrorData errorData)
        {
            // setData must run before validate and post, because it fills NoMastId and BillNo and
            // regenerates the ConsRefDet and ConsRefM rows that are posted with the master.
            setData(cNABillDS, EntryEnum.NEW_ENTRY);
            bool returnValue = validate(cNABillDS, errorData, EntryEnum.NEW_ENTRY);
            CNABillCOM cNABillCOM = new CNABillCOM();
            if (returnValue)
            {
                // post runs only when validate returned true; it receives the same dataset that
                // setData just completed.
                returnValue = cNABillCOM.post(cNABillDS, errorData, EntryEnum.NEW_ENTRY);
            }
            return returnValue;
        }
        public bool update(CNABillDS cNABillDS, ErrorData errorData)
        {
            setData(cNABillDS, EntryEnum.MODIFY);
            bool returnValue = validate(cNABillDS, errorData, EntryEnum.MODIFY);
            if (returnValue)
            {
                CNABillCOM cNABillCOM = new CNABillCOM();
                returnValue = cNABillCOM.post(cNABillDS, errorData, EntryEnum.MODIFY);
            }
            return returnValue;
        }
        public bool delete(CNABillDS cNABillDS, ErrorData errorData)
        {
            bool returnValue = true;
            if (returnValue)
            {
                try
                {
                    // FillDeleteFlag is called with table ConsABillM and key ConsABillMId before
                    // the dataset is posted with DELETE; setData is not run for deletes.
                    BusinessHelper.FillDeleteFlag(cNABillDS, "ConsABillM", "ConsABillMId");
                    CNABillCOM cNABillCOM = new CNABillCOM();
                    returnValue = cNABillCOM.post(cNABillDS, errorData, EntryEnum.DELETE);
                }
                catch (System.Exception e)
                {
                    // Any exception from flagging or posting is passed to logerror with errorData,
                    // and logerror's return value becomes the method's result.
                    returnValue = BusinessHelper.logerror(string.Empty, e.Message, errorData);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Writes the dataset through DataBase.postanyway with no setData or validation; any
        /// exception is swallowed and reported only as false.
        /// </summary>
        public bool postAnyWay(CNABillDS cNABillDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(cNABillDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        //Methods
        private void setData(CNABillDS cNABillDS, EntryEnum entry)
        {
            // Only the first ConsABillM row is treated as the bill master, so an empty table
            // throws here.
            DataRow myConsABillMRow = cNABillDS.Tables["ConsABillM"].Rows[0];
            Allmast allmast = new Allmast();
            // NoMastId is looked up again from VcTypeSubId on every save, so a changed VcTypeSubId
            // on modify picks up its own number configuration.
            myConsABillMRow["NoMastId"] = allmast.getNOID(myConsABillMRow["VcTypeSubId"].ToString());
            //reseting the acHead and acSubId to dbnull if the values are blank.
            if (myConsABillMRow["AcHeadId"].ToString() == string.Empty)
                myConsABillMRow["AcHeadId"] = System.DBNull.Value;
            // Blank ids become DBNull. This matters later because getBillWiseConsRefMId adds an
            // AcSubId condition only when the value is not DBNull.
            if (myConsABillMRow["AcSubId"].ToString() == string.Empty)
                myConsABillMRow["AcSubId"] = System.DBNull.Value;


            //Setting the number entry type from the nomast configuration
            if (entry == EntryEnum.NEW_ENTRY)
            {
                // The number configuration is read only for new entries, keyed by NoMastId and the
                // bill date; on modify the stored noEntryType is kept. DateTime.Parse throws if Dt
                // is empty or cannot be parsed.
                Nomast myNoMast = new Nomast();
                Number number = myNoMast.getNoConfig(myConsABillMRow["NoMastId"].ToString(),
                                                    System.DateTime.Parse(myConsABillMRow["Dt"].ToString()));
                myConsABillMRow["noEntryType"] = number.noEntryType;
            }
            // When noEntryType is "1", BillNo is composed from the trimmed parts. For example,
            // Pfix "A/", VcNo " 12" and Sfix "" give "A/12". Other values leave BillNo untouched
            // here.
            if (myConsABillMRow["noEntryType"].ToString() == "1")
            {

                myConsABillMRow["BillNo"] = myConsABillMRow["Pfix"].ToString().Trim()
                                       + myConsABillMRow["VcNo"].ToString().Trim()
                                       + myConsABillMRow["Sfix"].ToString().Trim();
            }
            //Setting the acHead and SubID if the party is cash account
            Account accMast = new Account();
            // When the party account's action id is "#ACACTCASH", AcMastId is copied into both
            // AcHeadId and AcSubId. This overrides the DBNull reset above.
            if (accMast.getAcActIdByID(myConsABillMRow["AcmastId"].ToString()) == "#ACACTCASH")
            {
                myConsABillMRow["AcHeadId"] = myConsABillMRow["AcMastId"];
                myConsABillMRow["AcSubId"] = myConsABillMRow["AcMastId"];
            }
            // This must come last, because the detail rows copy the master's final Dt, AcHeadId,
            // AcSubId and LocId.
            setdatatoConsRefDet(cNABillDS, myConsABillMRow, entry);
        }
        private void setdatatoConsRefDet(CNABillDS cNABillDS, DataRow myConsABillMRow, EntryEnum entry)
        {
            string consRefmid;
            int antiSlno = 0;
            // Existing ConsRefDet rows are cleared and rebuilt rather than matched, so on modify
            // every detail row is replaced by a new one.
            TableHelper.deleteRows(cNABillDS.Tables["ConsRefDet"]);
            foreach (DataRow myConsRefRow in cNABillDS.Tables["ConsRef_F"].Rows)
            {
                // antiSlno counts only the rows that are kept. For example, three ConsRef_F rows
                // with the middle one deleted get serials 1 and 2.
                if (myConsRefRow.RowState != DataRowState.Deleted)
                {
                    antiSlno = antiSlno + 1;
                    DataRow myConsRefDetRow = cNABillDS.Tables["ConsRefDet"].NewRow();
                    // A fresh primary key is taken for every detail row, so ConsRefDet ids change
                    // on each save.
                    myConsRefDetRow["ConsRefDetId"] = BusinessHelper.NewPrimaryID("ConsRefDet");
                    myConsRefDetRow["ConsRef_FId"] = myConsRefRow["ConsRef_FId"];
                    myConsRefDetRow["ConsItemId"] = myConsRefRow["ConsItemId"];
                    myConsRefDetRow["Dt"] = myConsABillMRow["Dt"];

                    myConsRefDetRow["AcmastId"] = myConsABillMRow["AcmastId"];
                    myConsRefDetRow["AcHeadId"] = myConsABillMRow["AcHeadId"];
                    myConsRefDetRow["AcSubId"] = myConsABillMRow["ACSubId"];
                    myConsRefDetRow["Qty"] = myConsRefRow["Qty"];
                    myConsRefDetRow["UnitId"] = myConsRefRow["UnitId"];
                    myConsRefDetRow["Tqty"] = myConsRefRow["Tqty"];
                    myConsRefDetRow["TUnitId"] = myConsRefRow["TUnitId"];
                    myConsRefDetRow["Rate"] = myConsRefRow["Rate"];
                    myConsRefDetRow["MkRate"] = myConsRefRow["Mkrate"];
                    myConsRefDetRow["RatePer"] = myConsRefRow["RatePer"];
                    // PurchQty and PurchTQty copy the line's Qty and TQty, while SalesQty and
                    // SalesTQty start at 0.
                    myConsRefDetRow["PurchQty"] = myConsRefRow["Qty"];
                    myConsRefDetRow["SalesQty"] = 0;
                    myConsRefDetRow["PurchTQty"] = myConsRefRow["TQty"];
                    myConsRefDetRow["SalesTQty"] = 0;
                    myConsRefDetRow["LocId"] = myConsABillMRow["LocId"];
                    myConsRefDetRow["RefNo"] = myConsRefRow["RefNo"];
                    myConsRefDetRow["ConsRackID"] = myConsRefRow["ConsRackID"];

                    //Set the ConsRefMaster For the Pending ABill
                    consRefmid = getBillWiseConsRefMId(cNABillDS.Tables["ConsRefM"], myConsABillMRow, myConsRefDetRow);
                    // A ConsRefM row is created only when no row matches. New rows go into the
                    // same table that is searched, so two lines of the same item for the same
                    // party share one ConsRefMId.
                    if (string.IsNullOrEmpty(consRefmid))
                    {

                        consRefmid = insertNewConsRefMast(cNABillDS.Tables["ConsRefM"], myConsABillMRow, myConsRefDetRow);
                    }
                    myConsRefDetRow["ConsRefMId"] = consRefmid;
                    // The ConsRefMId is also written back to the source ConsRef_F row, so the line
                    // and its detail point at the same ConsRefM row.
                    myConsRefRow["ConsRefMId"] = consRefmid;
                    // Links the detail row to the bill master, using antiSlno as its serial.
                    Utility.FillLink(myConsRefDetRow, myConsABillMRow, "ConsABillMId", myConsABillMRow["ConsABillMId"].ToString(), antiSlno);
                    cNABillDS.Tables["ConsRefDet"].Rows.Add(myConsRefDetRow);
                }
            }
        }
        /// <summary>
        /// Builds a DataTable.Select filter on ConsItemId and AcmastId, plus AcSubId when it is not
        /// DBNull, and returns the first match's ConsRefMId or an empty string. With a DBNull
        /// AcSubId, any row for that item and party matches whatever its AcSubId. Select with only
        /// a filter searches current rows, so deleted ConsRefM rows are never reused.
        /// </summary>
        private string getBillWiseConsRefMId(DataTable dtblConsRefM, DataRow myConsABillMRow,
                                             DataRow myConsRefDetRow)
        {
            string filterString = "ConsItemId = '" + myConsRefDetRow["ConsItemId"].ToString() + "'";
            filterString = filterString + " AND acmastId = '" + myConsRefDetRow["AcmastId"].ToString() + "'";
            if (myConsRefDetRow["AcSubId"] != System.DBNull.Value)
            {
                filterString = filterString + " AND AcSubId ='" + myConsRefDetRow["AcSubId"] + "'";
            }
            DataRow[] myConsRefMRows = dtblConsRefM.Select(filterString);
            string myConsRefMid = string.Empty;
            if (myConsRefMRows.Length > 0)
            {
                myConsRefMid = myConsRefMRows[0]["ConsRefMId"].ToString();
            }
            return myConsRefMid;
        }
        private string insertNewConsRefMast(DataTable dtblConsRefM, DataRow myConsABillMRow,
                                             DataRow myConsRefDetRow)
        {
            DataRow myConsRefMRow = dtblConsRefM.NewRow();
            // The new row's id is also stored as its own ConsRefBaseId below, and it is returned
            // so the caller can link the detail and source rows to it.
            string consRefMId = BusinessHelper.NewPrimaryID("ConsRefM");
            myConsRefMRow["ConsRefMId"] = consRefMId;
            myConsRefMRow["LocID"] = myConsABillMRow["LocId"];
            myConsRefMRow["SecID"] = myConsABillMRow["SecID"];
            myConsRefMRow["ConsABillMId"] = myConsABillMRow["ConsABillMId"];
            myConsRefMRow["AcMastId"] = myConsABillMRow["AcMastId"];
            myConsRefMRow["AcHeadId"] = myConsABillMRow["AcHeadId"];
            myConsRefMRow["AcSubId"] = myConsABillMRow["AcSubId"];
            myConsRefMRow["ConsItemId"] = myConsRefDetRow["ConsItemId"];
            myConsRefMRow["Dt"] = myConsABillMRow["Dt"];
            myConsRefMRow["VcTypeId"] = myConsABillMRow["VcTypeId"];
            myConsRefMRow["VcTypeSubId"] = myConsABillMRow["VcTypeSubId"];
            myConsRefMRow["RefNo"] = myConsRefDetRow["RefNo"];
            // Location, SecID, party, account ids, date and voucher type come from the bill
            // master; ConsItemId and RefNo come from the detail row being built. RefType is always
            // 1 for rows created here.
            myConsRefMRow["RefType"] = 1;
            myConsRefMRow["ConsRefBaseId"] = consRefMId;
            myConsRefMRow["Mid"] = myConsABillMRow["Mid"];
            // The master-level ConsRefM row is linked with serial 0, unlike detail rows, which get
            // their running antiSlno.
            Utility.FillLink(myConsRefMRow, myConsABillMRow, "ConsABillMId", myConsABillMRow["ConsABillMId"].ToString(), 0);
            dtblConsRefM.Rows.Add(myConsRefMRow);
            return consRefMId;
        }
        private bool validate(CNABillDS cNABillDS, ErrorData errorData, EntryEnum entry)
        {
            bool returnValue = true;
            return returnValue;
        }
        //Data access methods
        public void fillByID(CNABillDS cNABillDS, string consABillMId)
        {
            // Loads the bill's tables for the given ConsABillMId into the caller's dataset.
            CNABillDB cNABillDB = new CNABillDB();
            cNABillDB.fillByID(cNABillDS, consABillMId);
        }
        public DataSet getentityproperty(string consABillMId)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getentityproperty(consABillMId);
        }
        public DataSet getCnItemListByConsABillMId(string consABillMId)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getCnItemListByConsABillMId(consABillMId);
        }
        public DataSet getABillList(string filterConditon)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getABillList(filterConditon);
        }
        public DataSet getPendingABillByPartyMastID(string acmastID, string acSubID, string locID)
        {
            CNABillDB cNABillDB = new CNABillDB();
            // Embedded quotes are doubled, so "A'1" becomes ConsRefM.AcmastId ='A''1'. A null
            // acmastID is treated as empty.
            string filterString = "ConsRefM.AcmastId ='" + (acmastID ?? string.Empty).Replace("'", "''") + "'";
            // The AcSubId and LocID conditions are added only when those arguments are non-empty;
            // otherwise every sub-account or location for the party is returned.
            if (!string.IsNullOrEmpty(acSubID))
            {
                filterString = filterString + " AND ConsRefM.AcSubId ='" + acSubID.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(locID))
            {
                filterString = filterString + " AND ConsRefM.LocID ='" + locID.Replace("'", "''") + "'";
            }
            return cNABillDB.getPendingABillByPartyMastID(filterString);
        }
        public DataSet getPendingABIllByConsABillMID(string consABillMIdInList)
        {
            CNABillDB cNABillDB = new CNABillDB();
            // The argument is passed to CNABillDB unchanged.
            return cNABillDB.getPendingABIllByConsABillMID(consABillMIdInList);
        }
        public DataSet getABill(string consABillMId)
        {
            CNABillDB cNABillDB = new CNABillDB();
            return cNABillDB.getABill(consABillMId);
        }
    }
}
