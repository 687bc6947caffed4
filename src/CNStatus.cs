/*
 * Builds SQL filter strings for consignment stock lookups and hands them to CNStatusDB. The two
 * stock methods start from a ConsItemId match and append an AND clause for each optional argument
 * that is non-empty, doubling single quotes in every value. getCurrentCNItStock sums BalQty, while
 * getCurrentCNItTStock sums BalTQty over a narrower filter. The closing-stock and party-wise
 * methods pass the caller's condition through unchanged.
 */
using System;
using System.Data;

namespace Consign
{
	public class CNStatus
	{
		#region getCurrentCNItStock

		/// <summary>
		///Method to return current stock of a ConignItem as on Date
		/// </summary>
		/// <param name="consItemID"></param>
		/// <param name="locID"></param>
		/// <param name="consRefMId"></param>
		/// <param name="consRackId"></param>
		/// <param name="acmastId"></param>
		/// <param name="acSubID"></param>
		/// <returns></returns>
		public decimal getCurrentCNItStock(string consItemID, string locID,string consRefMId ,string consRackId ,string acmastId, string acSubID)
		{
			Consign.DAL.CNStatusDB cnStatusDB = new Consign.DAL.CNStatusDB();
			// A null item id becomes an empty string, so the filter always has a ConsItemId
			// clause. Example: "A'1" becomes ConsItemId ='A''1'.
			string strCondition = "ConsItemId ='"+(consItemID ?? string.Empty).Replace("'", "''")+"'";
			// An empty location or "#ALL" adds no LocId clause, so stock is summed across every
			// location.
			if (!String.IsNullOrEmpty(locID)  && locID !="#ALL")
			{
				strCondition = strCondition + " AND LocId ='"+locID.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(consRefMId)) 
			{
				strCondition = strCondition + " AND consRefMId ='"+consRefMId.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(consRackId)) 
			{
				strCondition = strCondition + " AND consRackId ='"+consRackId.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(acmastId)) 
			{
				// Example: with only locID "L1" and acmastId "M1" set, the condition is ConsItemId
				// ='x' AND LocId ='L1' AND AcmastId ='M1'.
				strCondition = strCondition + " AND AcmastId ='"+acmastId.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(acSubID)) 
			{
				strCondition = strCondition + " AND AcSubId ='"+acSubID.Replace("'", "''")+"'";
			}
			return cnStatusDB.getCurrentCNItStock(strCondition);			
		}
		#endregion

		#region getCurrentCNItTStock

		/// <summary>
		///Method to Return the Total Stock of a Cons Item
		/// </summary>
		/// <param name="consItemID"></param>
		/// <param name="locID"></param>
		/// <param name="consRefMId"></param>
		/// <param name="consRackId"></param>
		/// <returns></returns>
		public decimal getCurrentCNItTStock(string consItemID, string locID , string consRefMId, string consRackId)
		{
			Consign.DAL.CNStatusDB cnStatusDB = new Consign.DAL.CNStatusDB();
			// Same filter as getCurrentCNItStock, but without the account and sub-account clauses.
			string strCondition = "ConsItemId ='"+(consItemID ?? string.Empty).Replace("'", "''")+"'";
			if (!String.IsNullOrEmpty(locID) && locID !="#ALL")
			{
				strCondition = strCondition + " AND LocId ='"+locID.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(consRefMId)) 
			{
				strCondition = strCondition + " AND consRefMId ='"+consRefMId.Replace("'", "''")+"'";
			}
			if (!String.IsNullOrEmpty(consRackId)) 
			{
				strCondition = strCondition + " AND consRackId ='"+consRackId.Replace("'", "''")+"'";
			}
			return cnStatusDB.getCurrentCNItTStock(strCondition);			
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
			Consign.DAL.CNStatusDB cnStatusDB = new Consign.DAL.CNStatusDB();
			// strCondistring is placed after WHERE exactly as given; no quote escaping happens
			// here.
			return cnStatusDB.getClosingStock(strCondistring);
		}
		#endregion

		#region getStockPartyWise

		/// <summary>
		/// Method to return Party wise stock in CNorder
		/// </summary>
		/// <param name="strCondistring"></param>
		/// <returns></returns>
		public DataSet getStockPartyWise(string strCondistring)
		{
			Consign.DAL.CNStatusDB cnStatusDB = new Consign.DAL.CNStatusDB();
			return cnStatusDB.getStockPartyWise(strCondistring);
		}
		#endregion

	}
}
