/*
 * Builds a DataSet holding one table, returned by Schema's consRack method.
 */
using System.Data;

namespace Consign.DS
{
    public class CNRackDS : DataSet
    {
        public CNRackDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.consRack());
        } 
    }
}
