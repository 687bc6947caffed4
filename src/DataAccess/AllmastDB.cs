using System.Data;
using BusinessRules;

namespace DataAccess
{
    /// <summary>
    /// The AllMast hierarchy (AllList)
    /// </summary>
    public class AllmastDB
    {
        /// <summary>
        /// Adds the AllList rows of the AllMast entry: one for itself and one for each ancestor
        /// reached through AllParentId
        /// </summary>
        public void prepareAllList(DataTable allMastTable, AllListDS allListDS)
        {
            DataRow allMastRow = allMastTable.Rows[0];
            string allMastId = allMastRow["AllMastId"].ToString();
            DataTable allList = allListDS.Tables["AllList"];
            allList.Rows.Add(BusinessHelper.NewPrimaryID("AllList"), allMastId, allMastId);

            Allmast allmast = new Allmast();
            string parentId = allMastRow["AllParentId"].ToString();
            while (parentId != string.Empty)
            {
                DataTable parent = allmast.getByID(parentId).Tables[0];
                if (parent.Rows.Count == 0)
                    break;
                allList.Rows.Add(BusinessHelper.NewPrimaryID("AllList"), allMastId, parentId);
                parentId = parent.Rows[0]["AllParentId"].ToString();
            }
        }
    }
}
