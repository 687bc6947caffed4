using System;
using System.Data;

namespace Consign.DS {
    /// <summary>
    /// Each method builds a new, unattached DataTable, and the class holds no fields, so any
    /// instance serves and two calls never share a column or a row. Columns are added in a fixed
    /// order, which sets their ordinals. Any reads by position or through ItemArray depend on that
    /// order.
    /// </summary>
    class Schema {

		#region Methods
		public DataTable consItem(){
			DataTable DT = new DataTable("ConsItem");
			DataColumn DC;

			//Build the "ConsItemID" column
			DC = new DataColumn("ConsItemID");
			// Type.GetType with a bare name resolves only from mscorlib or the calling assembly. A
			// misspelt name returns null rather than a type, so these strings must match the
			// framework type names exactly.
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            // DefaultValue is set after DataType, so the Int32 literal 0 is converted to the
            // column's Int16 type. New rows then start at 0 instead of DBNull, and reads need no
            // null check.
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			// AutoIncrement is not set, so every new row gets 0 here until the caller assigns a
			// number. Only the ID column is unique, so repeated SlNo values are accepted.
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			// LocID refuses null but has no default, so it starts as DBNull. Adding a row without
			// setting it throws NoNullAllowedException. The same holds for EDt, PhID and MID here
			// and in the tables below that repeat them.
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			// EDt is required and has no default, so every caller must supply a DateTime. Nothing
			// here fills in the current time.
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "MID" column
			DC = new DataColumn("MID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "OID" column
			DC = new DataColumn("OID");
			DC.DataType = System.Type.GetType("System.String");
            // A nullable column with no default holds DBNull on a new row. A direct (string) cast
            // of that value throws InvalidCastException, so test IsNull before reading. This
            // applies to every nullable ID column in these tables.
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UN" column
			DC = new DataColumn("UN");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            // Unlike LocID, this column can be left unset on a new row. It refuses null but
            // defaults to an empty string, so the row still passes the null check.
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "UCID" column
			DC = new DataColumn("UCID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UC" column
			DC = new DataColumn("UC");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);
            
            //Build the "AID" column
			DC = new DataColumn("AID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AP" column
			DC = new DataColumn("AP");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "SecID" column
			DC = new DataColumn("SecID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "CitCode" column
			DC = new DataColumn("CitCode");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ItName" column
			DC = new DataColumn("ItName");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ItAliasName" column
			DC = new DataColumn("ItAliasName");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ItParentId" column
			DC = new DataColumn("ItParentId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Type" column
			DC = new DataColumn("Type");
			// Int16 columns hold -32768 to 32767. A larger value assigned to them is rejected with
			// an exception when it is converted to the column type.
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "UnitId" column
			DC = new DataColumn("UnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TUnitId" column
			DC = new DataColumn("TUnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "IsBatch" column
			DC = new DataColumn("IsBatch");
			// IsBatch is an Int16, not a Boolean, so it is set and compared as a number. A new row
			// gets 0.
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "ItNameK" column
			DC = new DataColumn("ItNameK");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsItemID"];
			// Setting PrimaryKey puts a unique constraint on ConsItemID, so adding a second row
			// with the same ID throws ConstraintException. It also lets Rows.Find look a row up by
			// that ID. The key is set only after every column is in the table, because it must
			// refer to a column this table owns.
			DT.PrimaryKey = PrimaryKeyColumn;

			// The table name is used as its key in DataSet.Tables and as its element name when
			// written to XML. Adding two tables from this method to one DataSet fails because the
			// name repeats.
			return DT;
		}

		/// <summary>
		/// Builds the ConsRack layout, keyed by ConsRackID. It repeats the leading columns of
		/// ConsItem and then adds Name, Type and ParentId.
		/// </summary>
		public DataTable consRack(){
			DataTable DT = new DataTable("ConsRack");
			DataColumn DC;

			//Build the "ConsRackID" column
			DC = new DataColumn("ConsRackID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "MID" column
			DC = new DataColumn("MID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "OID" column
			DC = new DataColumn("OID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UN" column
			DC = new DataColumn("UN");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "UCID" column
			DC = new DataColumn("UCID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UC" column
			DC = new DataColumn("UC");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);
            
            //Build the "AID" column
			DC = new DataColumn("AID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AP" column
			DC = new DataColumn("AP");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "SecID" column
			DC = new DataColumn("SecID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "Name" column
			DC = new DataColumn("Name");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "Type" column
			DC = new DataColumn("Type");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "ParentId" column
			DC = new DataColumn("ParentId");
			DC.DataType = System.Type.GetType("System.String");
			// ParentId is a plain nullable string. Nothing in this table checks it against
			// ConsRackID values, so a value that matches no rack is still accepted.
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsRackID"];
			// ConsRackID becomes unique, and a duplicate throws ConstraintException when the row
			// is added.
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		} //Rack

		/// <summary>
		/// Builds the ConsABillM layout, keyed by ConsABillMID. Dt and Tm are nullable DateTime
		/// columns, unlike the required EDt, so they need an IsNull check before reading. The
		/// account and voucher ID columns are all nullable strings.
		/// </summary>
		public DataTable consABillM(){
			DataTable DT = new DataTable("ConsABillM");
			DataColumn DC;

			//Build the "ConsABillMID" column
			DC = new DataColumn("ConsABillMID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "MID" column
			DC = new DataColumn("MID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "OID" column
			DC = new DataColumn("OID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UN" column
			DC = new DataColumn("UN");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "UCID" column
			DC = new DataColumn("UCID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UC" column
			DC = new DataColumn("UC");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);
            
            //Build the "AID" column
			DC = new DataColumn("AID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AP" column
			DC = new DataColumn("AP");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "SecID" column
			DC = new DataColumn("SecID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "Dt" column
			DC = new DataColumn("Dt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "VcTypeId" column
			DC = new DataColumn("VcTypeId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "VcTypeSubId" column
			DC = new DataColumn("VcTypeSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "NomastId" column
			DC = new DataColumn("NomastId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcMastId" column
			DC = new DataColumn("AcMastId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcHeadId" column
			DC = new DataColumn("AcHeadId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcSubId" column
			DC = new DataColumn("AcSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "BillNo" column
			DC = new DataColumn("BillNo");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "Pfix" column
			DC = new DataColumn("Pfix");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "VcNo" column
			DC = new DataColumn("VcNo");
			// VcNo defaults to 0 and does not increment, so any numbering is done by the caller.
			// Equal VcNo values are accepted because only ConsABillMID is a key.
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull = false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "Sfix" column
			DC = new DataColumn("Sfix");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "RefNo" column
			DC = new DataColumn("RefNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "NoEntryType" column
			DC = new DataColumn("NoEntryType");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "Tm" column
			DC = new DataColumn("Tm");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsABillMID"];
			// Only ConsABillMID is unique. BillNo, VcNo and RefNo may repeat across rows.
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		}

		/// <summary>
		/// Builds the ConsABillAdd layout, keyed by ConsABillAddID. Its common prefix is shorter
		/// than the header tables': there are no MID, OID, UN, UCID, UC, AID, AP or SecID columns.
		/// </summary>
		public DataTable consABillAdd(){
			DataTable DT = new DataTable("ConsABillAdd");
			DataColumn DC;

			//Build the "ConsABillAddID" column
			DC = new DataColumn("ConsABillAddID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsABillMId" column
			DC = new DataColumn("ConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			// Unlike the same-named column in ConsRef_F, ConsRefDet, ConsRefM and ConsABills, this
			// one refuses null and has no default, so every row must be given a value before
			// Rows.Add. No relation or foreign-key constraint is built in these methods, so the
			// value is not matched against ConsABillM rows.
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "Name" column
			DC = new DataColumn("Name");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "Remark" column
			DC = new DataColumn("Remark");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsRackID" column
			DC = new DataColumn("ConsRackID");
			DC.DataType = System.Type.GetType("System.String");
			// ConsRackID is nullable here, so a row may have no rack value and read as DBNull.
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TotQty" column
			DC = new DataColumn("TotQty");
			// The Decimal total columns default to 0, so summing over freshly added rows meets no
			// DBNull. Decimal stores base-10 amounts exactly, without binary rounding.
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "TotTQty" column
			DC = new DataColumn("TotTQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "TotMkAmount" column
			DC = new DataColumn("TotMkAmount");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "TotRentAmt" column
			DC = new DataColumn("TotRentAmt");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsABillAddID"];
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		}

		/// <summary>
		/// Builds the ConsRef_F layout, keyed by ConsRef_FID. All four links (ConsABillMId,
		/// ConsItemId, ConsRefMId and ConsRackId) are nullable. No column uses
		/// DataColumn.Expression, so Qty, Rate, MKAmount, RentAmt and RentDays are stored as given
		/// and are not computed from one another here.
		/// </summary>
		public DataTable consRef_F(){
			DataTable DT = new DataTable("ConsRef_F");
			DataColumn DC;

			//Build the "ConsRef_FID" column
			DC = new DataColumn("ConsRef_FID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsABillMId" column
			DC = new DataColumn("ConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "ConsItemId" column
			DC = new DataColumn("ConsItemId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Qty" column
			DC = new DataColumn("Qty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "UnitId" column
			DC = new DataColumn("UnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TQty" column
			DC = new DataColumn("TQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "TUnitId" column
			DC = new DataColumn("TUnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Rate" column
			DC = new DataColumn("Rate");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "RatePer" column
			DC = new DataColumn("RatePer");
			// RatePer is a string defaulting to empty, not a number, so it takes no part in
			// Decimal arithmetic.
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "MKRate" column
			DC = new DataColumn("MKRate");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "Dt" column
			DC = new DataColumn("Dt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "RefNo" column
			DC = new DataColumn("RefNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsRefMId" column
			DC = new DataColumn("ConsRefMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "MKAmount" column
			DC = new DataColumn("MKAmount");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);
            
            //Build the "ConsRackId" column
			DC = new DataColumn("ConsRackId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "ABillNo" column
			DC = new DataColumn("ABillNo");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "RentAmt" column
			DC = new DataColumn("RentAmt");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "ABillDt" column
			DC = new DataColumn("ABillDt");
			// ABillDt is nullable, unlike EDt, so rows that have not been given one read as
			// DBNull.
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "RentDays" column
			DC = new DataColumn("RentDays");
			// RentDays is an Int32 defaulting to 0, so a new row carries zero days until it is
			// set.
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsRef_FID"];
			// ConsRef_FID is the only unique column, and a duplicate ID throws ConstraintException
			// on add.
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		} //ConsRef_F	

		/// <summary>
		/// Builds the ConsRefDet layout, keyed by ConsRefDetID. Every link to another table
		/// (ConsABillMId, ConsRefMId, ConsRef_FId, ConsItemId, ConsRackId and the account IDs) is a
		/// nullable string.
		/// </summary>
		public DataTable consRefDet(){
			DataTable DT = new DataTable("ConsRefDet");
			DataColumn DC;

			//Build the "ConsRefDetID" column
			DC = new DataColumn("ConsRefDetID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsABillMId" column
			DC = new DataColumn("ConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "ConsRefMId" column
			DC = new DataColumn("ConsRefMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "ConsRef_FId" column
			DC = new DataColumn("ConsRef_FId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "ConsItemId" column
			DC = new DataColumn("ConsItemId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);
            
            //Build the "Dt" column
			DC = new DataColumn("Dt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcmastId" column
			DC = new DataColumn("AcmastId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcHeadId" column
			DC = new DataColumn("AcHeadId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcSubId" column
			DC = new DataColumn("AcSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Qty" column
			DC = new DataColumn("Qty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "UnitId" column
			DC = new DataColumn("UnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TQty" column
			DC = new DataColumn("TQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "TUnitId" column
			DC = new DataColumn("TUnitId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Rate" column
			DC = new DataColumn("Rate");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "MKRate" column
			DC = new DataColumn("MKRate");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "RatePer" column
			DC = new DataColumn("RatePer");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "PurchQty" column
			DC = new DataColumn("PurchQty");
			// PurchQty, SalesQty, PurchTQty and SalesTQty are separate stored Decimal columns,
			// each defaulting to 0. No column uses Expression, so none of them is derived from Qty
			// or TQty in this table.
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SalesQty" column
			DC = new DataColumn("SalesQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "RefNo" column
			DC = new DataColumn("RefNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "PurchTQty" column
			DC = new DataColumn("PurchTQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SalesTQty" column
			DC = new DataColumn("SalesTQty");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "ConsRackId" column
			DC = new DataColumn("ConsRackId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "MkAmount" column
			DC = new DataColumn("MkAmount");
			DC.DataType = System.Type.GetType("System.Decimal");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);
			
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsRefDetID"];
			// ConsRefDetID becomes unique, and Rows.Find can look rows up by it.
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		}

		/// <summary>
		/// Builds the ConsRefM layout, keyed by ConsRefMID. It has the same common prefix as
		/// ConsItem and ConsABillM, followed by links, voucher IDs, TrackNo, RefNo, RefType and
		/// ConsRefBaseId.
		/// </summary>
		public DataTable consRefM(){
			DataTable DT = new DataTable("ConsRefM");
			DataColumn DC;

			//Build the "ConsRefMID" column
			DC = new DataColumn("ConsRefMID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "MID" column
			DC = new DataColumn("MID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "OID" column
			DC = new DataColumn("OID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UN" column
			DC = new DataColumn("UN");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "UCID" column
			DC = new DataColumn("UCID");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			//Build the "UC" column
			DC = new DataColumn("UC");
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);
            
            //Build the "AID" column
			DC = new DataColumn("AID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AP" column
			DC = new DataColumn("AP");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "SecID" column
			DC = new DataColumn("SecID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsABillMId" column
			DC = new DataColumn("ConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcMastId" column
			DC = new DataColumn("AcMastId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcHeadId" column
			DC = new DataColumn("AcHeadId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcSubId" column
			DC = new DataColumn("AcSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "ConsItemId" column
			DC = new DataColumn("ConsItemId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Dt" column
			DC = new DataColumn("Dt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "VcTypeId" column
			DC = new DataColumn("VcTypeId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "VcTypeSubId" column
			DC = new DataColumn("VcTypeSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "TrackNo" column
			DC = new DataColumn("TrackNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "RefNo" column
			DC = new DataColumn("RefNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "RefType" column
			DC = new DataColumn("RefType");
			// RefType is an Int16 defaulting to 0, so rows that never set it all carry 0.
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);
            
            //Build the "ConsRefBaseId" column
			DC = new DataColumn("ConsRefBaseId");
			// ConsRefBaseId is nullable and not checked against any ConsRefMID in these methods.
			DC.DataType = System.Type.GetType("System.String");
            DC.AllowDBNull = true;
			DT.Columns.Add(DC);

			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsRefMID"];
			// ConsRefMID is unique, and adding a row with an existing ID throws
			// ConstraintException.
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		} //RefM

		/// <summary>
		/// Builds the ConsABills layout, keyed by ConsABillsID. Both ConsABillMId and
		/// RefConsABillMId are nullable strings, and nothing here ties either to ConsABillM rows.
		/// </summary>
		public DataTable consABills(){
			DataTable DT = new DataTable("ConsABills");
			DataColumn DC;

			//Build the "ConsABillsID" column
			DC = new DataColumn("ConsABillsID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull = false;
			DT.Columns.Add(DC);

			//Build the "R" column
			DC = new DataColumn("R");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "T" column
			DC = new DataColumn("T");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "SlNo" column
			DC = new DataColumn("SlNo");
			DC.DataType = System.Type.GetType("System.Int32");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "LocID" column
			DC = new DataColumn("LocID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);

			//Build the "EDt" column
			DC = new DataColumn("EDt");
			DC.DataType = System.Type.GetType("System.DateTime");
			DC.AllowDBNull =false;
			DT.Columns.Add(DC);
            
            //Build the "PhID" column
			DC = new DataColumn("PhID");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
			DT.Columns.Add(DC);

			//Build the "TNo" column
			DC = new DataColumn("TNo");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=false;
            DC.DefaultValue = string.Empty;
			DT.Columns.Add(DC);

			//Build the "ConsABillMId" column
			DC = new DataColumn("ConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "RefConsABillMId" column
			DC = new DataColumn("RefConsABillMId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "Flag" column
			DC = new DataColumn("flag");
			DC.DataType = System.Type.GetType("System.Int16");
			DC.AllowDBNull=false;
            DC.DefaultValue = 0;
			DT.Columns.Add(DC);

			//Build the "AcmastId" column
			DC = new DataColumn("AcmastId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			//Build the "AcSubId" column
			DC = new DataColumn("AcSubId");
			DC.DataType = System.Type.GetType("System.String");
			DC.AllowDBNull=true;
			DT.Columns.Add(DC);

			// ConsABillsID is the only unique column, so the same pair of bill IDs may appear in
			// several rows.
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			PrimaryKeyColumn[0] = DT.Columns["ConsABillsID"];
			DT.PrimaryKey = PrimaryKeyColumn;

			return DT;
		}

		#endregion

	}
}
