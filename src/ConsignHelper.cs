/*
 * Checks that saving a consignment reference dataset will not drive consignment stock below the
 * balance recorded in the database. The ConsRefDet rows are grouped by item, detail, reference,
 * location, rack, account and sub-account. Each group's net extra outflow, offset by quantities
 * already stored in the original rows of an edited record, is compared with the balance CNStatus
 * reports. A temporary Flagvalid column on a rolled-back copy marks which original rows were
 * matched, so a second pass can check original groups that no longer appear in the current data.
 * The first failing group records a message in errorData and ends the check.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using BusinessRules;
using SmUtils;

namespace Consign
{
	/// <summary>
	/// Summary description for ConsignHelper.
	/// </summary>
	internal class ConsignHelper 
	{
		#region cnPhysicalStockValidate
		/// <summary>
		/// Method Returns a Boolean value whether stock for Consnment can go to -ve
		/// </summary>
		/// <param name="ds">DataSet</param>
		/// <param name="errorData">ErrorData</param>
		/// <param name="tran">IDbTransaction</param>
		/// <param name="dataBase">DataBase</param>
		/// <param name="entry">EntryEnum</param>
		/// <param name="strLocID">Value of LocId</param>
		/// <returns>Boolean</returns>
		public bool cnPhysicalStockValidate(DataSet ds, ErrorData errorData,IDbTransaction tran,DataBase dataBase, EntryEnum entry, string strLocID)
		{
			bool status = true;
			decimal factStock,salStock,balStock,oldSalStock,purStock;
			salStock= 0m;
			oldSalStock= 0m;
			balStock= 0m;
			factStock= 0m;
			purStock= 0m;
			string strCondition;

			
			//For New entries this Oldtable will be Null
			DataTable dtbOldrefdet = null;
			if (entry != EntryEnum.New)
			{
				// The copy is rolled back to its loaded state: modified rows revert, added rows
				// disappear and deleted rows return. Only the clone is changed, never the caller's
				// dataset.
				DataSet dsClone = ds.Copy();
				dsClone.RejectChanges();
				dtbOldrefdet = dsClone.Tables["ConsRefDet"];
			}
			
			#region 1st Foreach
			//###### Values From Original Data Table 
			//Create a flag valid Column
			if (dtbOldrefdet != null) 
			{
				createFlagValidColumn(dtbOldrefdet);
			}

			DataSetHelper DSHelper = new DataSetHelper();
			// Rows with R other than null or 0 are left out. Each group holds summed PurchQty and
			// SalesQty.
			DataTable DtbRefSumm = DSHelper.SelectGroupByInto("ConsRefSummary",ds.Tables["ConsRefDet"],"ConsItemId,ConsRefDetId,ConsRefMId,LocId,ConsRackId,AcmastId,AcSubId, " +
				"sum(PurchQty) PurchQty,sum(SalesQty) SalesQty ","R IS NULL OR R = 0","ConsItemId,ConsRefDetId,ConsRefMId,LocId,ConsRackId,AcmastId,AcSubId");
			
			CNStatus cnSt= new CNStatus();
			foreach(DataRow drow in DtbRefSumm.Rows)
			{
				// factStock starts as the group's new SalesQty; DBNull counts as zero.
				factStock = ((drow["SalesQty"])==System.DBNull.Value?0m:decimal.Parse((drow["SalesQty"]).ToString()));
				purStock =  ((drow["PurchQty"]) == (System.DBNull.Value) ? 0m : decimal.Parse((drow["PurchQty"]).ToString()));
				oldSalStock =0m;
				salStock = 0m;
				
				//Seeks the matching original rows and marks them as valid
				if ( dtbOldrefdet != null && dtbOldrefdet.Rows.Count !=0)
				{
					//Building The Condition For Select
					strCondition = "ConsItemId = '"+drow["ConsItemId"]+"' " +
						" AND ConsRefMId ='"+drow["ConsRefMId"]+"'";
					strCondition = strCondition + " AND LocId ='"+ drow["LocId"] +"'";
					strCondition = strCondition + " AND ConsRackId ='"+drow["ConsRackId"] +"'";
					strCondition = strCondition + " AND AcmastId ='"+ drow["AcmastId"] +"'";
					
					// The sub-account clause is added only when the group has one. ConsRefDetId is
					// never part of the match, so several original rows can contribute to one
					// group.
					if ( !drow.IsNull("AcSubId"))
						strCondition = strCondition + " AND AcSubId ='"+ drow["AcSubId"] +"'";

					DataRow[] selRows = dtbOldrefdet.Select(strCondition); 
					if(selRows.Length > 0)
					{
						foreach(DataRow dr in selRows)
						{
							// Marked rows are left out of the second pass, which sums only
							// original rows still at Flagvalid = 0.
							dr["Flagvalid"] = 1;
							// oldSalStock accumulates the original PurchQty and salStock the
							// original SalesQty.
							oldSalStock +=  (dr["PurchQty"])==System.DBNull.Value ? 0m:decimal.Parse((dr["PurchQty"]).ToString());
							salStock +=(dr["SalesQty"])==System.DBNull.Value ? 0m:decimal.Parse((dr["SalesQty"]).ToString());
						}
					}
				}
				
				//Retrieve The Stock For From DataBase
				balStock = cnSt.getCurrentCNItStock(drow["ConsItemId"].ToString(),drow["LocId"].ToString(),drow["ConsRefMId"].ToString(),drow["ConsRackId"].ToString(),drow["AcmastId"].ToString(),drow.IsNull("AcSubId")? string.Empty : drow["AcSubId"].ToString());
			
				// Net extra outflow is new sales minus original sales, minus new purchases, plus
				// original purchases. Example: new SalesQty 10 and PurchQty 0 against original
				// SalesQty 4 gives 6, so a balance of 5 rejects the entry.
				factStock = factStock - salStock -  purStock + oldSalStock ;
				if (factStock > balStock) 
				{
					// The item name is fetched only for the message. logerror's return becomes
					// status, and a false status ends the loop.
					status = BusinessHelper.logerror(string.Empty,"Stock for Item " +new CNItem().getCNItNameByConsItemId(drow["ConsItemId"].ToString()).Trim()+" is moving to negetive is not allowed",errorData);
				}
				if (!status) 
				{
					break;
				}

			}
			#endregion 
			
			// Only edits and deletes have original rows to check.
			if ( dtbOldrefdet != null)
			{
				// Groups the original rows that no current group matched, which are lines removed
				// or changed in their key fields.
				DataTable dtbOldRefSumm = DSHelper.SelectGroupByInto("OldConsRefSummary",dtbOldrefdet," ConsItemId,ConsRefDetId,ConsRefMId,LocId,ConsRackId,AcmastId,AcSubId,"+
					"sum(PurchQty) PurchQty,sum(SalesQty) SalesQty","Flagvalid=0 AND (R IS NULL OR R = 0)","ConsItemId,ConsRefDetId,ConsRefMId,LocId,ConsRackId,AcmastId,AcSubId");
				
				foreach (DataRow drow in dtbOldRefSumm.Rows)
				{
					//# Get The Stock To Be available 
					salStock = (drow["SalesQTy"] == System.DBNull.Value)? 0m : decimal.Parse((drow["SalesQTy"]).ToString());
					purStock = (drow["PurchQty"] == System.DBNull.Value)? 0m : decimal.Parse((drow["PurchQty"]).ToString());
					balStock = cnSt.getCurrentCNItStock(drow["ConsItemId"].ToString(),drow["LocId"].ToString(),drow["ConsRefMId"].ToString(),drow["ConsRackId"].ToString(),drow["AcmastId"].ToString(),drow.IsNull("AcSubId")? string.Empty : drow["AcSubId"].ToString());
					// For a vanished original group, the outflow is its purchase quantity minus
					// its sales quantity. Example: PurchQty 8 and SalesQty 3 gives 5, rejected
					// when the balance is below 5.
					factStock = 0m - salStock - 0m  + purStock;
				
					if (factStock > balStock)
					{
						status = BusinessHelper.logerror(string.Empty,"Stock for " +new CNItem().getCNItNameByConsItemId(drow["ConsItemId"].ToString()).Trim()+" is moving to negetive is not allowed",errorData);
					}
					if (!status) 
					{
						break;
					}
				}

				// The column is dropped even after a failed check, and only the clone ever had it.
				removeFlagValidColumn(dtbOldrefdet);
			}
			return status;
		}

		private void createFlagValidColumn(DataTable dtb)
		{
			// DataColumnCollection.Contains ignores case, so checking for "FlagValid" finds the
			// "Flagvalid" column.
			DataColumnCollection dtbcols = dtb.Columns;	

			//Adds the flag valid column when it does not exist yet
			if (!dtbcols.Contains("FlagValid"))
			{
				DataColumn dtbCol = new DataColumn();
				dtbCol.DataType = System.Type.GetType("System.Int32");
				dtbCol.ColumnName = "Flagvalid";
				// Existing rows take this default when the column is added, so every original row
				// starts unmatched.
				dtbCol.DefaultValue = 0;

				dtb.Columns.Add(dtbCol);
			}
		}
		private void removeFlagValidColumn(DataTable dtb)
		{
			DataColumnCollection dtbcols = dtb.Columns;	
			//To Check Whether Flag Valid Column Exists 
			if (dtbcols.Contains("FlagValid"))
			{
				// CanRemove is false when a constraint or expression depends on the column; the
				// column then stays.
				if(dtbcols.CanRemove(dtbcols["FlagValid"]))
				{
					dtbcols.Remove("FlagValid");
				}
			}
		}
		private void deleteFlagValidInvalidRows(DataTable dtb)
		{
			// Rows whose Flagvalid is not 1 go to TableHelper.deleteRows; when none match, nothing
			// happens.
			DataRow[] selectedrows = dtb.Select("Flagvalid != 1");

			if (selectedrows.Length >0)
			{
				TableHelper.deleteRows(selectedrows);
			}

		}
		#endregion
	
	}
}
