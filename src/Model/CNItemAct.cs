using System;
using System.Data.SqlTypes;

namespace Consign.Model
{

	/// <summary>
	///CnItemAct will contain ItName,ItAliasName of ConsItem Table
	/// </summary>
	public class CNItemAct
	{
		//String contains the value of ConsItemID of ConsItem Table
		#region Private members for class attributes

		private string _ConsItemID;
		/// <summary>
		/// String fields hold the columns' ToString, so a DBNull column becomes an empty string,
		/// while null means getCNItemProperties got no id.
		/// </summary>
		private string _ItName;
		private string _ItAliasName;
		private string _ItParentId;
		private string _CitCode;
		private string _UnitId;
		private string _TUnitId;
		/// <summary>
		/// Type and IsBatch stay 0 when no id was given. CNItem.setData saves both as 2.
		/// </summary>
		private int _Type;
		private int _IsBatch;
		#endregion

		#region Public Inferface

		/// <summary>
		/// String value for storing value of the attribute ConsItemId
		/// </summary>
		public string consItemID
		{
			get
			{
				return _ConsItemID;
			}
			set
			{
				_ConsItemID= value;
			}
		}
	
		/// <summary>
		///String value for storing value of the attribute ItName
		/// </summary>
		public string itName
		{
			get
			{
				return _ItName;
			}
			set
			{ 
				_ItName= value;
			}
		}

		/// <summary>
		///String value for storing value of the attribute ItAliasName
		/// </summary>
		public string itAliasName
		{
			get
			{
				return _ItAliasName;
			}
			set
			{ 
				_ItAliasName= value;
			}
		}

		public string itParentId
		{
			get
			{
				return _ItParentId;
			}
			set
			{
				_ItParentId=value;
			}
		}

		public string citCode
		{
			get
			{
				return _CitCode;
			}
			set
			{ 
				_CitCode=value; 
			}
		}

		public string unitId
		{
			get
			{
				return _UnitId;
			}
			set
			{ 
				_UnitId=value; 
			}
		}
		public string tunitId
		{
			get
			{
				return _TUnitId;
			}
			set
			{ 
				_TUnitId=value; 
			}
		}

		public int type
		{
			get
			{
				return _Type;
			}
			set
			{ 
				_Type=value; 
			}
		}


		public int isBatch
		{
			get
			{
				return _IsBatch;
			}
			set
			{ 
				_IsBatch=value; 
			}
		}
		#endregion
		
	}
}
