/*
 * Data-access classes for consignment items and for ConsABillM documents. CNItemDB.post prepares
 * the item dataset and opens a connection with a ReadCommitted transaction. It then rejects a
 * duplicate live item name, records the change in the transaction log and writes the ConsItem
 * rows, committing only after all of these succeed. CNDNoteDB.post instead works inside a
 * transaction and DataBase the caller supplies. It logs the change, assigns a bill number to new
 * records, checks that number for duplicates, copies it into LogMast and writes the rows, wrapping
 * any failure in a DALException. The other methods build SELECT statements, doubling quotes in id
 * values, and run them on short-lived connections.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Common;
using DataAccess;
using Consign.DS;

namespace Consign.DAL {
	#region CNItem Class
	/// <summary>
	/// CNItemDB class encapsulate the Database designer layer database operations
	/// </summary>
	internal class CNItemDB{
		#region post method
		/// <summary>
		/// This method encapsulates all the logic necessary for acheiving the 
		/// insert update or delete a CNItem objec into the database
		/// </summary>
		/// <param name="cNItemDS">The strongly typed ds instance object containing the 
		/// CNItem info</param>
		/// <param name="entry">The enum value of type EntryEnum. EntryEnum.NEW if the 
		/// object is to be inserted EntryEnum.EDIT if the object is to be updated.
		/// EntryEnum.DELETE if the object is to be deleted
		/// </param>
		/// <returns>true on success, false on failure</returns>
		public bool  post(CNItemDS cNItemDS,EntryEnum entry){
			DataBase dataBase = new DataBase();
			IDbTransaction tran = null;

			try{

				/// Since we are going to update the same set of rows we will prepare the DataSet once
				dataBase.prepareDsForUpdation(cNItemDS,"ConsItem",entry);

				using(IDbConnection myConnection = dataBase.GetConnection()){

					// Everything below shares this transaction. If anything throws before Commit,
					// the transaction is disposed uncommitted in finally, and for ADO.NET
					// transactions that discards the work.
					tran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);

					// The name check runs inside the transaction before any logging or writing, so
					// a duplicate leaves nothing written.
					if(!tranValidate(cNItemDS,entry,tran,dataBase))
						throw new Exception("DUPLICATE ITEM NAME");

					/// This method adds entries to the Transaction log for updation and deletion
					dataBase.TrackUpdate(cNItemDS,entry,tran,"ConsItem","ConsItemId");

					dataBase.UpdateDataset(cNItemDS,entry,tran,"ConsItem","ConsItemId");
					// Commit comes after both the log entry and the data write, so the two persist
					// together or not at all.
					tran.Commit();
					return true;
				}
			}
			catch(Exception e){
				//  Rethrow the value to the caller
				throw e;
			}finally{
				// Runs on success and failure alike; after a commit, disposing does not undo the
				// work.
				if (tran != null)
					tran.Dispose();
			}
		}

		#endregion

		#region fillByID method 
		/// <summary>
		/// the function which calls the database with the ConsItemId which was passed as the parameter
		/// and fills the cNItemDS passed as the parameter with the data obtained 
		/// </summary>
		/// <param name="cNItemDS"><see cref="CNItemDS"/> stromgle typed DataSet</param>
		/// <param name="consItemId">CNIt.ConsItemId</param>
		/// <example> this method can be called as cNItemDS,"1")</example>
		public void fillByID(CNItemDS cNItemDS,string consItemId){
			DataBase dataBase = new DataBase();
			using(IDbConnection myConnection = dataBase.GetConnection()){
				// Let the DataBase fill the CNItemDS by the  ID
				dataBase.FillDatasetByID(cNItemDS,myConnection,"ConsItemId",consItemId);
			}

		}
		#endregion

		#region tranValidate
		/// <summary>
		/// This method will validate the Transaction specfic duplicates
		/// </summary>
		/// <param name="cNItemDS">CNItemDS</param>
		/// <param name="entry">Enum value specfic to the save,update or delete </param>
		/// <param name="tran"> Transaction Value</param>
		/// <param name="dataBase"> dataBase Value <seealso cref="DataBase"/></param>
		/// <returns>boolean true if success,otherwise false</returns>
		private bool tranValidate(CNItemDS cNItemDS, EntryEnum entry,IDbTransaction tran,DataBase dataBase)
		{
			bool status=true;
			
			// Only the first ConsItem row's name and id are checked.
			DataRow row =  cNItemDS.Tables["ConsItem"].Rows[0];
			string consItemId = getConsItemIdTran(row["ItName"].ToString(),tran,dataBase);
			// No live item with the name means the record is valid. A match on New is a duplicate.
			// For Edit, and also for Delete, a match with a different ConsItemId is a duplicate.
			// Example: editing item "5" to a name already held by item "9" returns false.
			if(!String.IsNullOrEmpty(consItemId))
			{
				if (entry == EntryEnum.New)
				{
					status = false;
				}
					//For Edit the item found by name must be the item being edited
				else if (!consItemId.Equals(row["ConsItemId"].ToString()))
				{
					status = false;	
				}			
			}
			return status;
		}
		/// <summary>
		/// Returns the ConsItemId of the live item with the given name
		/// This is for DatabaseValidate
		/// </summary>
		/// <param name="itname">itname</param>
		/// <param name="tran">IDbTransaction</param>  
		/// <param name="dataBase">Database</param> 
		/// <returns>string</returns> 
		private  string getConsItemIdTran(string itname ,IDbTransaction tran,DataBase dataBase )
		{
			// Matches only rows with TYPE = 2, R = 0 and T = 0, the same fixed conditions
			// getCNItemList uses. The query runs on the transaction, and ExecuteScalar yields the
			// first ConsItemId if several rows match.
			string strquery="SELECT ConsItemId FROM ConsItem WHERE ItName ='" +Utility.CleanString(itname) + "' AND TYPE = 2 AND R = 0 AND T = 0";

			Object value =dataBase.ExecuteScalar(tran, CommandType.Text,strquery);
			if (value != null && value != DBNull.Value ) 
			{				
				// Both null and DBNull become an empty string, which tranValidate treats as no
				// match.
				return value.ToString();
			}
			return string.Empty;
		}
		#endregion

		#region getConsItemList

		/// <summary>
		/// This method returns all the CnItemList
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns>DataSet</returns>
		public DataSet getCNItemList(string filterCondiString)
		{
			// The caller's condition is joined to the fixed ones with AND, so it must be a
			// non-empty condition. Results come newest TNO first.
			string SQL  = "SELECT ConsItemID, CitCode, ItName , UN, MID  FROM ConsItem "+ 
				          Settings.dbNoLockString +" WHERE R = 0 AND T = 0 AND TYPE = 2 AND "+
						  filterCondiString + " ORDER BY TNO DESC";

			DataBase dataBase = new DataBase();
			DataSet dtst;
			using(IDbConnection myConnection = dataBase.GetConnection()){
				dtst=dataBase.ExecuteDataset(myConnection, CommandType.Text, SQL);
			}
			return dtst;
		}
		#endregion
		#region getEntityProperty


		public DataSet getEntityProperty(string consItemId)
		{
			
			// Unlike getByItMastID, this leaves out rows where R is not 0.
			string SQL  = "SELECT ConsItem.* FROM ConsItem "+
						  Settings.dbNoLockString + " WHERE ConsItem.R = 0 "+
						  " AND ConsItem.ConsItemId = '" +(consItemId ?? string.Empty).Replace("'", "''") + "'";

			DataBase dataBase = new DataBase();
			DataSet dtst;
			using(IDbConnection myConnection = dataBase.GetConnection()){
				dtst=dataBase.ExecuteDataset(myConnection, CommandType.Text, SQL);
			}
			return dtst;
		}
		#endregion

		#region getByItMastID
		public DataSet getByItMastID(string consItemId)
		{
			// No R or T filter is applied, so any row carrying the id is returned.
			string SQL  = "SELECT ConsItem.* FROM ConsItem "+ Settings.dbNoLockString +" WHERE "+
						"ConsItemId = '" +(consItemId ?? string.Empty).Replace("'", "''") + "'";

			DataBase dataBase = new DataBase();
			DataSet dtst;
			using(IDbConnection myConnection = dataBase.GetConnection()){
				dtst=dataBase.ExecuteDataset(myConnection, CommandType.Text, SQL);
			}
			return dtst;
		}

		#endregion
		#region getCNItNameByConsItemId
		/// <summary>
		/// Methode to return value of ItName on the basis of the ConsItemId
		/// </summary>
		/// <param name="consItemId">Value of ConsItemId</param>
		/// <returns></returns>
		public string getCNItNameByConsItemId(string consItemId)
		{
			string SQL = "SELECT ItName FROM ConsItem  "+Settings.dbNoLockString+"  WHERE ConsItemId ='"+(consItemId ?? string.Empty).Replace("'", "''")+"'";
			DataBase dataBase = new DataBase();
			object retval;
			using(IDbConnection myConnection = dataBase.GetConnection())
			{
				retval = dataBase.ExecuteScalar(myConnection, CommandType.Text,SQL);
			}
			// Only null is checked; a DBNull result also ends up as an empty string, because its
			// ToString is empty.
			if (retval != null) 
			{
				return retval.ToString();
			}
			return string.Empty;
		}
		#endregion
	}
	#endregion



	#region CNDNote class
	/// <summary>
	/// CnDNoteDB class encapsulate the Database designer layer database operations
	/// </summary>
	internal class CNDNoteDB
	{
		#region post
		/// <summary>
		/// This method encapsulates all the logic necessary for acheiving the 
		/// insert update or delete a CNDNote objec into the database
		/// </summary>
		/// <param name="cNDNoteDS">The strongly typed DS instance object containing the 
		/// CNDNote info</param>
		/// <param name="entry">EntryEnum The enum value of type EntryEnum. EntryEnum.NEW if the 
		/// object is to be inserted EntryEnum.EDIT if the object is to be updated.
		/// EntryEnum.DELETE if the object is to be deleted
		/// </param>
		/// <param name="tran">IDbTransaction</param>
		/// <param name="dataBase">DataBase</param>
		/// <returns>bool : true on success, false on failure</returns>
		public bool post(CNDNoteDS cNDNoteDS, EntryEnum entry,IDbTransaction tran,DataBase dataBase)
		{
			CNDALHelper helper = new CNDALHelper();

			try
			{
				/// This method adds entries to the Transaction log for updation and deletion
				dataBase.TrackUpdate(cNDNoteDS, entry,tran,"ConsABillM","ConsABillMId");

				if (entry == EntryEnum.New)
				{
					// Only new records get a number from replaceNewCNBillNumber; edits keep the
					// BillNo already on the first ConsABillM row.
					helper.replaceNewCNBillNumber(cNDNoteDS.Tables["ConsABillM"].Rows[0],tran,dataBase);
				}


				//Duplicate Validation 
				if(!helper.validateCNBillNumber(cNDNoteDS.Tables["ConsABillM"],tran,dataBase))
					throw new Exception("Duplicate Number");

				//For Random LogMast
				cNDNoteDS.Tables["LogMast"].Rows[0]["LogDesc"] = cNDNoteDS.Tables["ConsABillM"].Rows[0]["BillNo"];

				// By now the bill number has passed the duplicate check and been copied into the
				// first LogMast row's LogDesc, which needs LogMast to have a row. The write uses
				// the caller's transaction, and this method never commits.
				dataBase.UpdateDataset(cNDNoteDS, entry,tran,"ConsABillM", "ConsABillMId");

				///	Return true = success
				return true;

			}
			catch(Exception e)
			{
				// Every failure, including the duplicate-number exception, reaches the caller as a
				// DALException with " [Updatefailure]" appended and the dataset attached. The
				// caller owns rollback.
				throw new DALException(e.Message + " [Updatefailure]", e, cNDNoteDS);
			}		
		}
		#endregion

		#region fillByID method 
		/// <summary>
		/// the function which calls the database with the ConsABillMId which was passed as the parameter
		/// and fills the cNDNoteDS passed as the parameter with the data obtained 
		/// </summary>
		/// <param name="cNDNoteDS"><see cref="CNDNoteDS"/> stromgle typed DataSet</param>
		/// <param name="consABillMId">ConsABillM.ConsABillMId</param>
		/// <example> this method can be called as cNDNoteDS,"1")</example>
		public void fillByID(CNDNoteDS cNDNoteDS, string consABillMId)
		{
			DataBase dataBase = new DataBase();
			// The connection is disposed as soon as FillDatasetByID returns.
			using(IDbConnection myConnection = dataBase.GetConnection()){
				// Let the DataBase fill the CnDNoteDS by the  ID
				dataBase.FillDatasetByID(cNDNoteDS,myConnection,"ConsABillMId", consABillMId);
			}
		}
		#endregion

		#region getConsABillsByConsABillMId
		/// <summary>
		///Method to Return Values of consABillMId ,TrackNo ,Date for GridView of CnDNote
		/// </summary>
		/// <param name="consABillMId">Value of consABillMId</param>
		/// <returns></returns>
		public DataSet getConsABillsByConsABillMId(string consABillMId)
		{
			// Lists the ConsABillM headers that ConsABills links to for the given id, with BillNo
			// exposed as TrackNo. Both tables must have R = 0, and the header must also have T =
			// 0.
			string SQL = "SELECT ConsABillM.ConsABillMId, ConsABillM.BillNo AS TrackNo, "+
						 " ConsABillM.Dt FROM ConsABills"+
						 " INNER JOIN  ConsABillM ON ConsABills.RefConsABillMId = ConsABillM.ConsABillMID "+
						 " WHERE ConsABillM.R= 0" + 
						 " AND ConsABillM.T = 0"+
						 " AND ConsABills.R = 0 " +
			
						 " AND ConsABills.ConsABillMID = '"+ (consABillMId ?? string.Empty).Replace("'", "''")+"'";
						
			DataBase dataBase = new DataBase();
			DataSet ds;
			using(IDbConnection cn = dataBase.GetConnection())
			{
				ds = dataBase.ExecuteDataset(cn, CommandType.Text, SQL);
			}
			return ds;
		}                
		#endregion

		#region getDNote
		public DataSet getDNote(string consABillMId){
			string SQL;
			
			// Returns one row per ConsRef_F line of the bill, ordered by SLNO. Inner joins drop
			// lines that lack an item, a rack, a ConsABillAdd row or an Account, while AcSub and
			// AcSubK are optional. AcSubK rows are limited to the configured language, with
			// PartyLang either null or that same language.
			SQL = "SELECT ConsABillM.ConsABillMID, ConsABillM.Dt,"+
				"ConsRef_F.ABillNo as AbillNo, ConsABillM.BillNo, ConsABillM.AcMastId,ConsABillM.AcSubId, ConsABillM.RefNo,ConsABillM.LocId,ConsABillM.SecId," +
				" ConsRef_F.ConsItemId, ConsItem.ItName, ConsItem.ItNameK, ConsRef_F.RefNo AS MarkNo , ConsRef_F.Qty, ConsRef_F.TQty, "+
				" ConsRef_F.MKRate, ConsRef_F.MKAmount, "+
				"ConsABillAdd.ConsRackID,"+ 
				"ConsABillAdd.Remark,  ConsRack.Name AS ConsRackName, "+
				"Account.Account ,Account.AccountK ,Account.Pfix, AcSub.Account AS CtrlAccount,AcSub.Name , AcSub.Pname, " + 
				" AcSub.Prelation, AcSub.DoorNo, AcSub.Add1, AcSub.Add2, AcSub.Add3,  AcSub.ResPhoneCode, AcSub.ResPhoneNo, AcSub.MobileNo," +
				" AcSubK.NameK, AcSubK.PNameK, AcSubK.SaluteK, AcSubK.DoorNoK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK " +
				" FROM ConsABillM"+
				" INNER JOIN  ConsRef_F ON ConsABillM.ConsABillMID = ConsRef_F.ConsABillMId"+
				" INNER JOIN ConsItem ON ConsRef_F.ConsItemId = ConsItem.ConsItemID"+
				" INNER JOIN ConsABillAdd"+
				" ON ConsABillM.ConsABillMID = ConsABillAdd.ConsABillMId"+
				" INNER JOIN ConsRack ON ConsRef_F.ConsRackId = ConsRack.ConsRackID"+
				" INNER JOIN Account ON ConsABillM.AcmastId = Account.AcmastId"+
				" LEFT OUTER JOIN AcSub ON ConsABillM.AcSubId = AcSub.AcMastId LEFT OUTER JOIN  AcSubK " + Settings.dbNoLockString +
				" ON AcSub.AcmastId = AcSubK.AcmastId "+
				" AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() +"'" +
				" AND  (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')"  +
				" WHERE ConsRef_F.R = 0 AND ConsRef_F.T = 0 AND ConsABillM.ConsABillMId ='"+(consABillMId ?? string.Empty).Replace("'", "''")+"' ORDER BY ConsRef_F.SLNO";


			DataBase dataBase = new DataBase();
			DataSet ds; 
			using(IDbConnection cn=dataBase.GetConnection()){
				ds=dataBase.ExecuteDataset(cn,CommandType.Text,SQL);
			}
			return ds;
		}
		#endregion
		
	}
	#endregion





}
