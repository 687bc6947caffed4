/*
 * Data access for consignment bills in ConsABillM and its related rows. post works inside a
 * transaction and DataBase supplied by the caller. It records tracking, assigns a new bill number
 * on insert and rejects duplicate numbers. It then copies the number into ConsRefM TrackNo and the
 * LogMast description, writes the dataset, and wraps any failure in DALException. The read methods
 * build SQL text, open their own connection, dispose it after filling and return the DataSet. Id
 * arguments are null-coalesced to empty and have single quotes doubled before going into a
 * literal.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using DataAccess;
using Common;
using Consign.DS;
using Consign.DAL;


namespace Consign.DAL
{
    class CNABillDB
    {
        public bool post(CNABillDS cNABillDS, EntryEnum entry, IDbTransaction tran, DataAccess.DataBase dataBase)
        {
            CNDALHelper cNDALHelper = new CNDALHelper();
            // The order matters. The new bill number must be in place before it is validated and
            // before it is copied into TrackNo and LogDesc. UpdateDataset runs last, so a
            // duplicate number throws before the dataset is written. The transaction is neither
            // committed nor rolled back here.
            try
            {

                //tracking part 
                dataBase.TrackUpdate(cNABillDS, entry, tran, "ConsABillM", "ConsABillMId");

                //new bill number replacement
                if (entry == EntryEnum.Insert)
                    cNDALHelper.replaceNewCNBillNumber(cNABillDS.Tables["ConsABillM"].Rows[0], tran, dataBase);

                // validate bill number
                if (!cNDALHelper.validateCNBillNumber(cNABillDS.Tables["ConsABillM"], tran, dataBase))
                    throw new Exception("Duplicate Number");

                //update cons reference trackno 
               updateTrackNo(cNABillDS.Tables["ConsRefM"], cNABillDS.Tables["ConsABillM"].Rows[0], tran, dataBase);

                // LogMast must hold at least one row, and its description becomes the final
                // BillNo.
                cNABillDS.Tables["LogMast"].Rows[0]["LogDesc"] = cNABillDS.Tables["ConsABillM"].Rows[0]["BillNo"];

                dataBase.UpdateDataset(cNABillDS, entry, tran, "ConsABillM", "ConsABillMId");

                return true;
            }
            catch (Exception ex)
            {
                // Every failure, including the Duplicate Number check, is rethrown as DALException
                // carrying the dataset, with " [Updatefailure]" added to the message.
                throw new DALException(ex.Message + " [Updatefailure]", ex, cNABillDS);
            }
        }


        private void updateTrackNo(DataTable dtblConsRefM, DataRow consABillMRow, IDbTransaction tran, DataBase dataBase)
        {
            foreach (DataRow dRow in dtblConsRefM.Rows)
            {
                // Deleted ConsRefM rows are skipped because their current values cannot be
                // written. Every other row gets the bill's BillNo as TrackNo.
                if (dRow.RowState != DataRowState.Deleted)
                {
                    dRow["TrackNo"] = consABillMRow["BillNo"];
                }
            }
        }

        public void fillByID(CNABillDS cNABillDS, string consABillMId)
        {
            DataBase dataBase = new DataBase();
            // The using block disposes the connection when the fill ends, whether or not it
            // throws.
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(cNABillDS, connection, "ConsABillMId", consABillMId);
            }
        }


        public DataSet getentityproperty(string consABillMId)
        {
            // A null id becomes empty, and each quote is doubled, so A'1 becomes A''1 inside the
            // literal.
            string cmdText = "SELECT ConsABillM.* FROM ConsABillM " + Common.Settings.dbNoLockString + " WHERE ConsABillMId ='" + (consABillMId ?? string.Empty).Replace("'", "''") + "'";
            DataSet dsWorkmast;
            DataBase dataBase = new DataBase();
            IDbConnection connection = dataBase.GetConnection();
            try
            {
                dsWorkmast = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            finally
            {
                // The finally block disposes the connection even when the query throws.
                if (connection != null)
                    connection.Dispose();
            }
            return dsWorkmast;

        }


        public DataSet getCnItemListByConsABillMId(string consABillMId)
        {
            // Returns the ConsRef_F lines of one bill with item name and code. Lines without a
            // matching ConsItem are dropped by the inner join.
            string cmdText = "SELECT ConsRef_F.ConsRef_FId,ConsRef_F.ConsItemId, ConsItem.ItName,  ConsItem.CitCode " +
                             "FROM ConsRef_F INNER JOIN  ConsItem ON ConsRef_F.ConsItemId = ConsItem.ConsItemID " +
                             " WHERE ConsRef_F.ConsABillMId ='" + (consABillMId ?? string.Empty).Replace("'", "''") + "'";

            DataSet dsItemsList;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsItemsList = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsItemsList;
        }

        public DataSet getABillList(string filterConditon)
        {
            DataBase dataBase = new DataBase();
            // Lists bills with T and R both 0, together with their address name, newest first by
            // TNo. Only ConsABillAdd rows with R 0 are joined, and filterConditon is added after
            // AND as raw SQL.
            string cmdText = "SELECT ConsABillM.ConsABillMID, ConsABillM.Dt, ConsABillM.BillNo, ConsABillAdd.Name " +
                " FROM ConsABillM " + Common.Settings.dbNoLockString + " INNER JOIN  ConsABillAdd " + Common.Settings.dbNoLockString +
                " ON ConsABillM.ConsABillMID = ConsABillAdd.ConsABillMId AND ConsABillAdd.R = 0 " +
                " WHERE ConsABillM.T = 0 AND ConsABillM.R = 0  AND " + filterConditon +
                " ORDER BY ConsABillM.TNo DESC ";

            DataSet dsBillRetList;
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsBillRetList = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsBillRetList;
        }
        public DataSet getPendingABillByPartyMastID(string filterCondiString)
        {
            // A bill is listed while any of its ConsRefM rows has a Trig_CurCons balance above
            // zero. DISTINCT collapses several such rows into one line per bill, track number and
            // date, ordered by date.
            string cmdText = "SELECT distinct ConsABillMID,TrackNo,Dt FROM ConsRefM " +
                    "INNER JOIN  Trig_CurCons ON ConsRefM.ConsRefMID = Trig_CurCons.ConsRefMId " +
                    " WHERE ConsRefM.R = 0 AND ConsRefM.T = 0 AND Trig_CurCons.BalQty > 0 AND " +
                    filterCondiString + " ORDER BY ConsRefM.Dt";

            DataSet cNABillDS = new DataSet();
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                cNABillDS = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return cNABillDS;
        }
        /// <summary>
        /// ItemWise pending ABIll
        /// </summary>
        /// <param name="consABillMIdInList"></param>
        /// <returns></returns>
        public DataSet getPendingABIllByConsABillMID(string consABillMIdInList)
        {
            // Expects ids already joined as a','b with no outer quotes. The list is split on that
            // separator, remaining quotes are doubled per id, and the parts are rejoined. For
            // example, A1','B'2 becomes A1','B''2 and then IN('A1','B''2'), while a null list
            // gives IN('').
            string[] consABillMIds = (consABillMIdInList ?? string.Empty).Split(new string[] { "','" }, StringSplitOptions.None);
            for (int i = 0; i < consABillMIds.Length; i++)
                consABillMIds[i] = consABillMIds[i].Replace("'", "''");
            string quotedIdList = string.Join("','", consABillMIds);

            // Returns each line with a positive BalQty, along with BalTQty, item units and rack.
            // Only ConsRefM rows with R and T 0 and ConsItem rows with R 0 are kept, ordered by
            // date and then track number.
            string cmdText = "SELECT ConsRefM.Dt,ConsRefM.TrackNo, ConsRefM.RefNo, ConsItem.UnitId, " +
                    " ConsItem.Itname, ConsItem.TUnitId, " +
                    " Trig_CurCons.ConsRefMId, Trig_CurCons.ConsItemId, Trig_CurCons.BalQty, Trig_CurCons.BalTQty, " +
                    " Trig_CurCons.ConsRackId " +
                    " FROM ConsRefM " + Common.Settings.dbNoLockString + " INNER JOIN  Trig_CurCons " + Common.Settings.dbNoLockString +
                    " ON ConsRefM.ConsRefMID = Trig_CurCons.ConsRefMId " +
                    " INNER JOIN ConsItem " + Common.Settings.dbNoLockString + " ON ConsItem.ConsItemID = ConsRefM.ConsItemID " +
                    " WHERE ConsRefM.R = 0 AND ConsRefM.T = 0 AND ConsItem.R = 0 AND " +
                    "  Trig_CurCons.BalQty >0 AND ConsRefM.ConsABillMId IN('" + quotedIdList + "') " +
                    " ORDER BY ConsRefM.Dt, ConsRefM.TrackNo";

            DataSet dsPendingRetList;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsPendingRetList = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsPendingRetList;
        }
        public  DataSet getABill(string consABillMId)
        {
            // Inner joins drop lines that lack an item, rack, address row or account. AcSub and
            // AcSubK are outer-joined, so a bill without a sub account still returns rows. AcSubK
            // matches the configured language and needs a null or equal PartyLang, and only
            // ConsRef_F rows with R and T 0 are kept, ordered by SLNO.
            string cmdText = "SELECT ConsABillM.ConsABillMID, ConsABillM.Dt, ConsABillM.BillNo, ConsABillM.AcMastId,ConsABillM.AcSubId, " + 
                             "ConsABillM.RefNo,ConsABillM.LocId,ConsABillM.SecId, "+
                             "ConsRef_F.ConsItemId, ConsItem.ItName, ConsItem.ItNameK, ConsRef_F.RefNo AS MarkNo , "+
                             "ConsRef_F.Qty, ConsRef_F.TQty,  ConsRef_F.MKRate, ConsRef_F.MKAmount, "+
                             "ConsABillAdd.ConsRackID,ConsABillAdd.Remark,  ConsRack.Name AS ConsRackName, "+
                             "Account.Account ,Account.AccountK ,Account.Pfix, AcSub.Account AS CtrlAccount,AcSub.Name , AcSub.Pname, "+
                             " AcSub.Prelation, AcSub.DoorNo, AcSub.Add1, AcSub.Add2, AcSub.Add3, "+
                             " AcSub.ResPhoneCode, AcSub.ResPhoneNo, AcSub.MobileNo, "+
                             "AcSubK.NameK, AcSubK.PNameK, AcSubK.SaluteK, AcSubK.DoorNoK, "+
                             "AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK "+

                            " FROM ConsABillM" +
                             " INNER JOIN  ConsRef_F ON ConsABillM.ConsABillMID = ConsRef_F.ConsABillMId" +
                             " INNER JOIN ConsItem ON ConsRef_F.ConsItemId = ConsItem.ConsItemID" +
                             " INNER JOIN ConsABillAdd ON ConsABillM.ConsABillMID = ConsABillAdd.ConsABillMId" +
                             " INNER JOIN ConsRack ON ConsRef_F.ConsRackId = ConsRack.ConsRackID" +
                             " INNER JOIN Account ON ConsABillM.AcmastId = Account.AcmastId" +
                             " LEFT OUTER JOIN AcSub ON ConsABillM.AcSubId = AcSub.AcMastId" +
                             " LEFT OUTER JOIN  AcSubK " + Common.Settings.dbNoLockString + " ON AcSub.AcmastId = AcSubK.AcmastId " +
                             " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                             " AND  (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() +"')" +
                             " WHERE ConsRef_F.R = 0 AND ConsRef_F.T = 0 AND ConsABillM.ConsABillMId ='" + (consABillMId ?? string.Empty).Replace("'", "''") + "'" +
                             " ORDER BY ConsRef_F.SLNO";

            DataSet dsCNABill;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dsCNABill = dataBase.ExecuteDataset(connection, CommandType.Text, cmdText);
            }
            return dsCNABill;
        }

    }
}
