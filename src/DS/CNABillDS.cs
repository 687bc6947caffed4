/*
 * Holds the tables built by the Consign schema's consABillM, consABillAdd, consRef_F, consRefDet
 * and consRefM methods, plus Common's logmast. This lets CNABillCOM reach ConsABillM and
 * ConsRefDet by name.
 */
using System.Data;
using Common;
using Consign.DS;

namespace Consign.DS
{
    // Filename: CNABillDS		
    public class CNABillDS : DataSet
	{
        public CNABillDS()
            : base()
        {
            //Add Metadata (Table Schema Information)

            Schema tableSchema = new Schema();
            Tables.Add(tableSchema.consABillM());
            Tables.Add(tableSchema.consABillAdd());

            Tables.Add(tableSchema.consRef_F());
            Tables.Add(tableSchema.consRefDet());


            Tables.Add(tableSchema.consRefM());

            //From Common
            Common.Schema comschema = new Common.Schema();

            Tables.Add(comschema.logmast());

        
        }
    }

 
}
