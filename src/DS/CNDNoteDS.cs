using System.Data;
using Common;


namespace Consign.DS
{
	/// <summary>
	/// Summary description for CnDNoteDS.
	/// </summary>
	public class CNDNoteDS : DataSet
	{
		/// <summary>
		/// CNDNoteDB.post writes into LogMast row 0, so a LogMast row must be added to this dataset
		/// before posting.
		/// </summary>
		public CNDNoteDS()
		{
			//	This DataSet Contain the Table Schema of CN Db9:Purch,ConsRefDet
			Consign.DS.Schema schema = new Schema();
			Tables.Add(schema.consABillM());
			Tables.Add(schema.consABillAdd());
			Tables.Add(schema.consRef_F());
			Tables.Add(schema.consRefDet());
			Tables.Add(schema.consABills());

			//	TransactionLog
			Common.Schema commonSchema = new Common.Schema();
			Tables.Add(commonSchema.logmast());
		}
	}
}
