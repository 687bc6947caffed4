/*
 * Maintains ConsRack records held in a CNRackDS. insert and update run setData, which forces Type
 * 2 and ParentId "#ROOT" on the first row, then validate, then CNRackDB.post with the matching
 * EntryEnum. delete runs validateDelete, flags the rows and posts with DELETE. The read methods
 * delegate to CNRackDB.
 */
using System.Data;
using BusinessRules;
using Common;
using Consign.DAL;
using Consign.DS;
using DataAccess;

namespace Consign
{
    public class CNRack
    {
        public bool insert(CNRackDS cNRackDS, ErrorData errorData)
        {
            // setData must run first so the row carries Type 2, which CNRackDB's duplicate-name
            // check and list query filter on.
            setData(cNRackDS, EntryEnum.NEW_ENTRY);
            bool returnValue = validate(cNRackDS, errorData, EntryEnum.NEW_ENTRY);
            if (returnValue)
            {
                CNRackDB cnRackDB = new CNRackDB();
                returnValue = cnRackDB.post(cNRackDS, EntryEnum.NEW_ENTRY);
            }
            return returnValue;
        }
        public bool update(CNRackDS cNRackDS, ErrorData errorData)
        {
            setData(cNRackDS, EntryEnum.MODIFY);
            bool returnValue = validate(cNRackDS, errorData, EntryEnum.MODIFY);
            if (returnValue)
            {
                CNRackDB cNRackDB = new CNRackDB();
                returnValue = cNRackDB.post(cNRackDS, EntryEnum.MODIFY);
            }
            return returnValue;
        }
        public bool delete(CNRackDS cNRackDS, ErrorData errorData)
        {
            bool returnValue = validateDelete(cNRackDS, errorData);
            if (returnValue)
            {
                try
                {
                    // FillDeleteFlag is called with table ConsRack and key ConsRackId before
                    // posting with DELETE.
                    BusinessHelper.FillDeleteFlag(cNRackDS, "ConsRack", "ConsRackId");
                    CNRackDB cNRackDB = new CNRackDB();
                    returnValue = cNRackDB.post(cNRackDS, EntryEnum.DELETE);
                }
                catch (System.Exception e)
                {
                    // Exceptions, including CNRackDB's duplicate-name exception, are passed to
                    // logerror with errorData, and logerror's return value becomes the result.
                    returnValue = BusinessHelper.logerror(string.Empty, e.Message, errorData);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Posts the dataset through DataBase.postanyway with no setData or validation; any failure
        /// becomes false.
        /// </summary>
        public bool postAnyWay(CNRackDS cNRackDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(cNRackDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        //Methods
         private void setData(CNRackDS cNRackDS, EntryEnum entry)
        {
            DataRow myConsRackRow = cNRackDS.Tables["ConsRack"].Rows[0];

            // Every saved record gets Type 2 and ParentId "#ROOT", whatever the caller set.
            myConsRackRow["Type"] = 2;
            myConsRackRow["ParentId"] = "#ROOT";
        }
         private bool validate(CNRackDS cNRackDS, ErrorData errorData, EntryEnum entry)
         {
             bool returnValue = true;
             return returnValue;
         }
         private bool validateDelete(CNRackDS cNRackDS, ErrorData errorData)
         {
             //This part is to added if We want to check some datas before delete
             return true;
         }
         //Data access methods
         public void fillByID(CNRackDS cNRackDS, string itMastID)
         {
             // The itMastID argument is used as the ConsRackId key.
             CNRackDB cNRackDB = new CNRackDB();
             cNRackDB.fillByID(cNRackDS, itMastID);
         }
        public DataSet getCNRackList(string filterCondiString)
         {
             CNRackDB cNRackDB = new CNRackDB();
             // The filter string is inserted into CNRackDB's WHERE clause after the fixed
             // conditions.
             return cNRackDB.getCNRackList(filterCondiString);
         }
        public DataSet getEntityProperty(string consRackId)
        {
            CNRackDB cNRackDB = new CNRackDB();
            return cNRackDB.getEntityProperty(consRackId);
        
        }
        public DataSet getConsRacks()
        {
            CNRackDB cNRackDB = new CNRackDB();
            // Returns ConsRackId and Name for every ConsRack row that CNRackDB's query selects.
            return cNRackDB.getConsRacks();

        }
    }
}
