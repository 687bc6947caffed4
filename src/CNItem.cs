/*
 * Business-layer entry point for consignment items. Insert and update stamp fixed Type and IsBatch
 * values on the first ConsItem row, run validation, and then pass the dataset to CNItemDB.post
 * with the matching EntryEnum; post does the duplicate-name check and the transactional write.
 * Delete goes through BusinessHelper.FillDeleteFlag before posting with EntryEnum.Delete, and it
 * turns any exception into an entry in errorData. The read methods each create a fresh CNItemDB
 * and return its results, except getCNItemProperties, which maps the first returned row onto a
 * Model.CNItemAct.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using Consign.DS;
using BusinessRules;

namespace Consign
{
	/// <summary>
	/// summary for CNItem
	/// </summary>
	public class CNItem
	{
		#region Public Interface
		#region Insert method
		/// <summary>
		/// The method is used to insert the CNit reccord 
		/// into the data source
		/// </summary>
		/// <param name="cNItemDS">The single table Dataset containin the
		///inserted CNit reccords
		///</param>
		///<param name="errorData">The object which contains the  error flag value and the error messages
		/// if error occurs
		///</param>
		///<returns> true if the insert operation succeeds</returns>
		public bool insert(CNItemDS cNItemDS,ErrorData errorData)
		{
			// setData must run before validation and posting so the stored row carries the TYPE
			// value that CNItemDB's list and duplicate-name queries filter on (TYPE = 2). It
			// throws if the ConsItem table has no rows.
			setData(cNItemDS,EntryEnum.New);

			// The record is posted only when validation passes; otherwise false is returned and
			// nothing reaches the database.
			bool status = validate(cNItemDS,errorData,EntryEnum.New);
			if(status){
				Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB ();
				// post either returns true or throws, for example with "DUPLICATE ITEM NAME".
				// Insert does not catch, so errors reach the caller as exceptions rather than
				// through errorData.
				status = cNItemDB.post(cNItemDS,EntryEnum.New);
			}
			return status;
		}
		#endregion

		#region update method
		/// <summary>
		/// The method is used to update the CNIt record in 
		/// the persistence
		/// </summary>
		/// <param name="cNItemDS"> The single table dataset containin the updated CNItem record
		///</param>
		///<param name="errorData">The object which contains the  error flag value and the error messages
		/// if error occurs
		///</param>
		/// <returns>Ture if the update operation succeeds</returns>
		
		public bool update(CNItemDS cNItemDS,ErrorData errorData)
		{
			// Edit follows the same order as insert. CNItemDB's duplicate check accepts an
			// existing name here only when it belongs to this same ConsItemId.
			setData(cNItemDS,EntryEnum.Edit);

			bool status = validate(cNItemDS,errorData,EntryEnum.Edit);
			if(status){
				Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB ();
				status = cNItemDB.post(cNItemDS,EntryEnum.Edit);
			}
			return status;
		}
		#endregion

		#region delete method
		/// <summary>
		/// The method is used to logically delete the CNItem record
		/// as part of the transaction we need to log into the 
		/// TransactionLogmast and TransactionLogTable reecords
		/// </summary>
		/// <param name="cNItemDS">The single table CNItem dataset containg the delete record</param>
		/// <param name="errorData">The error data if the errors are logged</param>
		/// <returns>true if the operation Succeed false otherwise</returns>

		
		public bool delete(CNItemDS cNItemDS, ErrorData errorData)
		{
			bool status = validateDelete(cNItemDS,errorData);
			if(status)
			{
				try {
					// FillDeleteFlag is given the ConsItem table and its ConsItemId key before the
					// dataset is posted with EntryEnum.Delete.
					BusinessHelper.FillDeleteFlag(cNItemDS,"ConsItem","ConsItemId");

					Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB ();
					status = cNItemDB.post(cNItemDS,EntryEnum.Delete);
				}
				catch (Exception e) {
					// Unlike insert and update, failures here are caught. The exception message is
					// recorded in errorData, and status takes whatever logerror returns.
					status = BusinessHelper.logerror(string.Empty, e.Message, errorData);
				}
			}
			return status;
		}
		#endregion

		#region postAnyWay method
		/// <summary>
		/// Method to Post any updation without UPDATE/DELETE FLAGS
		/// </summary>
		/// <param name="cNItemDS">CNItemDS</param>
		/// <param name="entry">EntryEnum</param>
		/// <returns>Boolean:true if Successfull ,false if UNsuccessfull</returns>
		public bool postAnyWay(CNItemDS cNItemDS,EntryEnum entry)
		{
			try
			{
				DataBase dataBase = new DataBase();
				// This path skips validation, the duplicate-name check and CNItemDB's transaction
				// log. Any exception is swallowed and reported only as false.
				dataBase.postanyway(cNItemDS,entry);
				return true;
			}catch{return false;}
		}
		#endregion

		#endregion//Public interface

		#region Protected Private helper methods and so on

		//Method that sets values to the ItemMsters DS
		private void  setData(CNItemDS cNItemDS,EntryEnum entry)
		{
			// Only the first row is changed, and entry is not consulted, so new and edited items
			// get the same Type and IsBatch.
			DataRow row = cNItemDS.Tables["ConsItem"].Rows[0];	
			row["Type"]=2;
			row["IsBatch"]=2;
			
		}
		#endregion

		#region Private helper methods

		private bool validate(CNItemDS cNItemDS, ErrorData errorData,EntryEnum entry)
		{
			bool status = true;
			return status;

		}

		/// <summary>
		/// This method validates the deletion of the CNItem record;
		/// every record may currently be deleted
		/// </summary>
		/// <param name="cNItemDS">The dataset which contains the record to be deleted
		///</param>
		///<param name="errorData">The error data if the errors are logged</param>
		/// returns true
		private bool validateDelete(CNItemDS cNItemDS, ErrorData errorData)
		{
			bool status = true;
			return(status);
		}
		#endregion

		#region Service methods
		#region  fillById method
		/// <summary>
		/// This method will fill the CNit based on the ID
		/// </summary>
		/// <param name="cNItemDS">The typedDS containig the schema for ConsItem</param>
		/// <param name="itMastID">The Id of the ConsItem to be filed</param>
		public void fillByID(CNItemDS cNItemDS, string itMastID)
		{
			Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB();
			// itMastID is used as the ConsItemId key value.
			cNItemDB.fillByID(cNItemDS, itMastID);
		}
		#endregion

		#region getCNItemList

		/// <summary>
		/// This method return the CNitemList
		/// </summary>
		/// <param name="filterCondiString">string :priority , category mastid , site masterid and Item Name</param>
		/// <returns>DataSet : contains all the possible collumns for a CNIt excluding RNT UVS </returns>
		public DataSet getCNItemList(string filterCondiString)
		{
			Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB();
			// filterCondiString is appended by CNItemDB after fixed WHERE conditions, so it must
			// be a complete, non-empty SQL condition.
			return cNItemDB.getCNItemList(filterCondiString);
		}
		#endregion
		#region getEntityProperty


		public DataSet getEntityProperty(string consItemId)
		{
			Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB();
			// Returns every ConsItem column for the id, limited to rows with R = 0.
			return cNItemDB.getEntityProperty(consItemId);
		}
		#endregion


		#region getCNItemProperties
		/// <summary>
		/// Method to Return Values of CNItemAct
		/// </summary>
		/// <param name="consItemId">Value of consItemId</param>
		/// <returns></returns>
		public Model.CNItemAct getCNItemProperties(string consItemId)
		{
			Model.CNItemAct cNItemAct = new Model.CNItemAct();
			// A null or empty id returns a CNItemAct with default field values and runs no query.
			if (!String.IsNullOrEmpty(consItemId)) 
			{
				Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB();
				DataSet CNItemList = cNItemDB.getByItMastID(consItemId);
				// Only the first row is read; if no row matches the id, this line throws.
				DataRow cnitRow = CNItemList.Tables[0].Rows[0];
				cNItemAct.consItemID = cnitRow["ConsItemId"].ToString();
				cNItemAct.citCode = cnitRow["CitCode"].ToString();
				// int.Parse fails when IsBatch or Type is DBNull, because its ToString is an empty
				// string.
				cNItemAct.isBatch = int.Parse(cnitRow["IsBatch"].ToString());
				cNItemAct.itAliasName = cnitRow["ItAliasName"].ToString();
				cNItemAct.itName = cnitRow["ItName"].ToString();
				cNItemAct.itParentId = cnitRow["ItParentId"].ToString();
				cNItemAct.tunitId = cnitRow["TUnitId"].ToString();
				cNItemAct.unitId = cnitRow["UnitId"].ToString();
				cNItemAct.type = int.Parse(cnitRow["Type"].ToString());
			}
			return cNItemAct;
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
			Consign.DAL.CNItemDB cNItemDB = new Consign.DAL.CNItemDB();
			// Gives an empty string when no item name is found.
			return cNItemDB.getCNItNameByConsItemId(consItemId);
		}
		#endregion

		#endregion
	}
}
