using System.Data;

namespace DataAccess
{
    /// <summary>
    /// The AllList table: each AllMast entry with itself and each of its ancestors
    /// </summary>
    public class AllListDS : DataSet
    {
        public AllListDS()
        {
            DataTable DT = new DataTable("AllList");
            DT.Columns.Add("AllListId", System.Type.GetType("System.String"));
            DT.Columns.Add("AllMastId", System.Type.GetType("System.String"));
            DT.Columns.Add("AllParentId", System.Type.GetType("System.String"));
            DT.PrimaryKey = new DataColumn[] { DT.Columns["AllListId"] };
            Tables.Add(DT);
        }
    }
}
