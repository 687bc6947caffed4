using System.Data;
using Common;


namespace Consign.DS
{
    // Filename: CNItemDS		
    public class CNItemDS : DataSet
	{
        /// <summary>
        /// CNItemGroupDB reads ConsItem row 0 by name, and LogMast is carried alongside for
        /// logging.
        /// </summary>
        public CNItemDS()
            : base()
        {
            //Add Metadata (Table Schema Information)

            Schema tableSchema = new Schema();
            Tables.Add(tableSchema.consItem());

            //From Common
            Common.Schema comschema = new Common.Schema();

            Tables.Add(comschema.logmast());
        
        }
    }


}
