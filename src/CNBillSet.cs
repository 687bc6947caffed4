/*
 * Maintains a bill-type record stored as one AllMast row together with related tables in a
 * CNBillSetDS. insert and update run setData, then validate, then CNBillSetDB.post; delete runs
 * validateDelete, flags the rows and posts with DELETE. setData forces Type 2, copies grouping
 * fields from the parent AllMast record and clears TermMast. getcnBillTypeProperties reads the
 * joined AllMast and BillTypeSet row into a CNBillTypeAct, and the other read methods delegate to
 * CNBillSetDB.
 */
using System.Data;
using BusinessRules;
using Common;
using Consign.DAL;
using Consign.DS;
using DataAccess;
using Consign.Model;
using SmUtils;

namespace Consign
{
    public class CNBillSet
    {
        public bool insert(CNBillSetDS cnBillSetDS, ErrorData errorData)
        {
            // setData has to run first so that Type and the parent-derived fields are present when
            // the record is validated and posted.
            setData(cnBillSetDS, EntryEnum.NEW_ENTRY);
            bool returnValue = validate(cnBillSetDS, errorData, EntryEnum.NEW_ENTRY);
            if (returnValue)
            {
                CNBillSetDB cNBillSetDB = new CNBillSetDB();
                returnValue = cNBillSetDB.post(cnBillSetDS, EntryEnum.NEW_ENTRY);
            }
            return returnValue;
        }
        public bool update(CNBillSetDS cnBillSetDS, ErrorData errorData)
        {
            setData(cnBillSetDS, EntryEnum.MODIFY);
            bool returnValue = validate(cnBillSetDS, errorData, EntryEnum.MODIFY);
            if (returnValue)
            {
                CNBillSetDB cNBillSetDB = new CNBillSetDB();
                returnValue = cNBillSetDB.post(cnBillSetDS, EntryEnum.MODIFY);
            }
            return returnValue;
        }
        public bool delete(CNBillSetDS cnBillSetDS, ErrorData errorData)
        {
            bool returnValue = validateDelete(cnBillSetDS, errorData);
            if (returnValue)
            {
                try
                {
                    // FillDeleteFlag is called with table AllMast and key AllMastId before the
                    // DELETE post.
                    BusinessHelper.FillDeleteFlag(cnBillSetDS, "AllMast", "AllMastId");
                    CNBillSetDB cNBillSetDB = new CNBillSetDB();
                    returnValue = cNBillSetDB.post(cnBillSetDS, EntryEnum.DELETE);
                }
                catch (System.Exception e)
                {
                    // Any exception is passed to logerror with errorData, and logerror's return
                    // value becomes the result.
                    returnValue = BusinessHelper.logerror(string.Empty, e.Message, errorData);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Posts the dataset through DataBase.postanyway with no setData or validation; any
        /// exception becomes false.
        /// </summary>
        public bool postAnyWay(CNBillSetDS cnBillSetDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(cnBillSetDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
       //Methods
        private void setData(CNBillSetDS cnBillSetDS, EntryEnum entry)
        {
            // Only the first AllMast row is used. Type is always set to 2, which is the Type that
            // getCNBillTypeList lists.
            DataRow myAllMastRow = cnBillSetDS.Tables["AllMast"].Rows[0];
            myAllMastRow["Type"] = 2;
            Allmast allmast = new Allmast();
            // The parent is looked up by AllParentId, and AllSuperId, EntityId, AllActId and
            // AllGrpCode are copied from its first row. Rows[0] throws if getByID returns no rows.
            DataSet dataSet = allmast.getByID(myAllMastRow["AllParentId"].ToString());
            myAllMastRow["AllSuperId"] = dataSet.Tables[0].Rows[0]["AllSuperId"];
            myAllMastRow["EntityId"] = dataSet.Tables[0].Rows[0]["EntityId"];
            myAllMastRow["AllActId"] = dataSet.Tables[0].Rows[0]["AllActId"];
            myAllMastRow["AllGrpCode"] = dataSet.Tables[0].Rows[0]["AllGrpCode"];
            //Clering the terms if any found in the master
            TableHelper.deleteRows(cnBillSetDS.Tables["TermMast"]);
        }
        private bool validate(CNBillSetDS cnBillSetDS, ErrorData errorData, EntryEnum entry)
        {
            bool returnValue = true;
            return returnValue;
        }
        private bool validateDelete(CNBillSetDS cnBillSetDS, ErrorData errorData)
        {
            //This part is to added if We want to check some datas before delete
            return true;
        }
        //Data access methods
        public void fillByID(CNBillSetDS cnBillSetDS, string allMastID)
        {
            // Loads every table of the record keyed by AllMastId into the caller's dataset.
            CNBillSetDB cnBillSetDB = new CNBillSetDB();
            cnBillSetDB.fillByID(cnBillSetDS, allMastID);
        }
        public DataSet getCNBillGroups()
        {
            CNBillSetDB cNBillSetDB = new CNBillSetDB();
            // Returns the AllMast rows that CNBillSetDB selects with Type 1 and AllGrpCode '#CN'.
            return cNBillSetDB.getCNBillGroups();
        }
        public DataSet getCNBillTypeList(string filterCondistring)
        {
            CNBillSetDB cNBillSetDB = new CNBillSetDB();
            return cNBillSetDB.getCNBillTypeList(filterCondistring);
        }
        public CNBillTypeAct getcnBillTypeProperties(string allmastID)
        {
            CNBillTypeAct cnBillTypeAct = new CNBillTypeAct();
            // A null or empty id returns a default CNBillTypeAct without running a query.
            if (!string.IsNullOrEmpty(allmastID))
            {
                CNBillSetDB cNBillSetDB = new CNBillSetDB();
                DataSet cnBillSetDs = cNBillSetDB.getByID(allmastID);
                // getByID inner-joins BillTypeSet, so a record without a matching BillTypeSet row
                // yields no rows and Rows[0] throws.
                DataRow myRow = cnBillSetDs.Tables[0].Rows[0];
                cnBillTypeAct.allMastID = allmastID;
                cnBillTypeAct.acmastID = myRow.IsNull("AcmastId") ? string.Empty : myRow["AcmastId"].ToString();
                // int.Parse throws when AllowanySec is null, because the null value converts to an
                // empty string.
                cnBillTypeAct.allowanySec = int.Parse(myRow["allowanySec"].ToString());
                cnBillTypeAct.allParentID = myRow["AllParentId"].ToString();
                cnBillTypeAct.secID = myRow["SecId"].ToString();
            }
            return cnBillTypeAct;
        }
    }
}
