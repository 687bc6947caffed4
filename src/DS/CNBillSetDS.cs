/*
 * Builds a DataSet whose four tables each come from a method on one shared Common.Schema instance,
 * created in the constructor.
 */
using System.Data;
using Common;

namespace Consign.DS
{
    public class CNBillSetDS : DataSet
    {
        public CNBillSetDS()
        {
            Common.Schema schema = new Common.Schema();
            // Tables are appended in call order, so their indexes follow these lines.
            Tables.Add(schema.allMast());
            Tables.Add(schema.billTypeSet());
            Tables.Add(schema.termMast());
            Tables.Add(schema.logmast());
        }
    }
}
