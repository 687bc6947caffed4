/*
 * Runs consignment stock queries for CNStatus. The two scalar methods sum a balance column of
 * Trig_CurCons under a caller-built WHERE condition. A NULL sum, which SQL returns when no row
 * matches, becomes zero. The two dataset methods net purchases against sales from consrefdetall
 * per location and item name, keeping only groups with a nonzero balance in either quantity. Each
 * call opens and disposes its own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Common;
using DataAccess;

namespace Consign.DAL
{
	/// <summary>
	/// Summary description for CNStatusDB.
	/// </summary>
	internal class CNStatusDB
	{
		#region getCurrentCNItStock

		/// <summary>
		///Method to return current stock of a ConignItem as on Date
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns></returns>
		public decimal getCurrentCNItStock(string filterCondiString)
		{	
			// filterCondiString follows WHERE verbatim, so it must be a complete condition;
			// CNStatus escapes the values it puts there.
			string SQL = "SELECT SUM(BalQty) AS BalQty FROM Trig_CurCons "+ Settings.dbNoLockString +" WHERE " + filterCondiString;

			object obj;
			DataBase dataBase = new DataBase();
			using(IDbConnection myConnection = dataBase.GetConnection()){
				obj = dataBase.ExecuteScalar(myConnection,CommandType.Text,SQL);
			}
			// SUM over no matching rows returns DBNull, which is reported as 0m.
			if (obj != DBNull.Value) 
			{
				return decimal.Parse(obj.ToString());
			}
			return 0m;			
		}
		#endregion

		#region getCurrentCNItTStock 

		/// <summary>
		///Method to Return the Total Stock of a Cons Item
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns></returns>
		public decimal getCurrentCNItTStock(string filterCondiString)
		{
			
			// Same query shape as getCurrentCNItStock, summing BalTQty instead of BalQty.
			string SQL = "SELECT SUM(BalTQty) AS BalTQty FROM Trig_CurCons "+ Settings.dbNoLockString +" WHERE " + filterCondiString;

			object obj;
			DataBase dataBase = new DataBase();
			using(IDbConnection myConnection = dataBase.GetConnection()){
					obj = dataBase.ExecuteScalar(myConnection,CommandType.Text,SQL);
			}
			if (obj != DBNull.Value) 
			{
				return decimal.Parse(obj.ToString());
			}
			return 0m;			
		}
		#endregion 

		#region getClosingStock

		/// <summary>
		/// This method returns the total quantity and item name in Cons Item
		/// </summary>
		/// <param name="strCondistring">condiString</param>
		/// <returns>DataSet</returns>
		public DataSet getClosingStock(string strCondistring)
		{
			// Example: purchQty 10 against Salesqty 10, but purchTQty 4 against SalesTQty 1, gives
			// BalQty 0 and BalTqty 3. The row is kept because HAVING needs only one nonzero
			// balance. LocID is grouped but not selected, so one item name can appear once per
			// location.
			string SQL = " SELECT ItName,SUM(purchQty)-SUM(Salesqty) as BalQty,"+
						 " SUM(purchTQty)-SUM(SalesTQty) as BalTqty "+
						 " From consrefdetall "+
						 " Where "+strCondistring+	
						 " group by LocID,itname "+
						 " Having SUM(purchQty)-SUM(Salesqty)<>0 or SUM(purchTQty)-SUM(SalesTQty) <> 0 ";
									 
			DataSet ds;
			DataBase dataBase = new DataBase();
			using(IDbConnection myConnection = dataBase.GetConnection()){
					ds= dataBase.ExecuteDataset(myConnection,CommandType.Text,SQL);
			}
			return ds;
		}
		#endregion

		#region getStockPartyWise

		/// <summary>
		/// Methode to return Party wise stock in CNorder
		/// </summary>
		/// <param name="strCondiString"></param>
		/// <returns></returns>
		public DataSet getStockPartyWise(string strCondiString)
		{
			// Party details come through left joins, so stock rows with no matching Acsub or
			// Account still appear with null party columns. ConsRefDetAll.AcSubId is matched
			// against acsub.AcMastId.
			string SQL = " SELECT ItName,Account.Account as Account , acsub.account as AcNo,acsub.name as PartyName,"+
						" SUM(purchQty)-SUM(Salesqty) as BalQty,"+
						" SUM(purchTQty)-SUM(SalesTQty) as BalTqty "+
						" From consrefdetall "+
						" left join Acsub on ConsRefDetAll.AcSubId = acsub.AcMastId "+
						" left join Account on acsub.AcParentid = Account.Acmastid "+
						" Where "+strCondiString+	
						" group by ConsRefDetAll.LocID,itname , Account.Account,acsub.Account, acsub.name "+
						" Having SUM(purchQty)-SUM(Salesqty)<>0 or SUM(purchTQty)- SUM(SalesTQty) <> 0 ";
									 
			DataSet ds;
			DataBase dataBase = new DataBase();
			using(IDbConnection myConnection = dataBase.GetConnection()){
				ds= dataBase.ExecuteDataset(myConnection,CommandType.Text,SQL);
			}
			return ds;
		}
		#endregion
	}
}
