/*
 * Business layer for consignment item groups held in a CNItemDS. Insert and update stamp the first
 * ConsItem row through setData, run validate, then post the dataset through CNItemGroupDB with the
 * entry type. Delete runs validateDelete, flags ConsItem rows for deletion and posts with
 * EntryEnum.Delete, reporting exceptions through errorData. The read methods hand an id or filter
 * to CNItemGroupDB and return its result.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Common;
using DataAccess;
using BusinessRules;
using Consign.DS;
using Consign.DAL;
using SmUtils;

namespace Consign
{
    public class CNItemGroup
    {
        /// <summary>Insert a row in the CSMDNote table.</summary>
        /// <param name="cNItemDS">Table to process.</param>
        public bool insert(CNItemDS cNItemDS, ErrorData errorData)
        {
            // setData runs before validate, so every item posted by insert or update carries Type
            // 1.
            setData(cNItemDS, EntryEnum.Insert);
            bool valid = validate(cNItemDS, errorData, EntryEnum.Insert);
            if (valid)
            {
                CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
                // Unlike delete, this post is not inside a try, so an exception from CNItemGroupDB
                // reaches the caller and is not recorded in errorData.
                valid = cNItemGroupDB.post(cNItemDS, EntryEnum.Insert);
            }
            return valid;
        }


        /// <summary>Update a CSMDNote</summary>
        /// <remarks>
        /// Use this procedure when all values for the row are not available.  This 
        /// procedure will check for the latest changes in the database before updating.
        /// </remarks>
        /// <param name="cNItemDS">Table with updates.</param>
        /// <returns>true if update successful</returns>
        public bool update(CNItemDS cNItemDS, ErrorData errorData)
        {
            setData(cNItemDS, EntryEnum.Modify);
            bool valid = validate(cNItemDS, errorData, EntryEnum.Modify);
            if (valid)
            {
                CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
                valid = cNItemGroupDB.post(cNItemDS, EntryEnum.Modify);
            }

            return valid;
        }
        /// <summary>Delete a CSMDNote</summary>
        /// <remarks>
        /// This procedure will attempt to reequest the row to the database using the 
        /// individual parameters passed to this procedure to match against the value 
        /// in the database.
        /// </remarks>
        public bool delete(CNItemDS cNItemDS, ErrorData errorData)
        {
            // validateDelete returns true for every input, so delete always reaches the flag and
            // post step.
            bool valid = validateDelete(cNItemDS, errorData);
            if (valid)
            {
                try
                {
                    BusinessHelper.FillDeleteFlag(cNItemDS, "ConsItem", "ConsItemId");
                    CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
                    valid = cNItemGroupDB.post(cNItemDS, EntryEnum.Delete);
                }
                catch (Exception e)
                {
                    // An exception from flagging or posting becomes the value
                    // BusinessHelper.logerror returns, with its message in errorData.
                    valid = BusinessHelper.logerror(string.Empty, e.Message, errorData);
                }
            }
            return valid;
        }

        public  bool postAnyWay(CNItemDS cNItemDS,EntryEnum entry)
        {
            // Skips setData and validation entirely. Any exception is caught and reported only as
            // false.
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(cNItemDS, entry);
                return true;
            }
            catch { return false; }
        }

        private void setData(CNItemDS cNItemDS, EntryEnum entry)
        {

            // Only the first ConsItem row is changed, and an empty table makes the indexer throw.
            DataRow myConsItemRow = cNItemDS.Tables["ConsItem"].Rows[0];
            myConsItemRow["Type"] = 1; 
        }

        private bool validate(CNItemDS cNItemDS, ErrorData errorData, EntryEnum entry)
        {
            // No rule is checked, so the result is true whatever the dataset or entry type.
            bool valid = true;


            return valid;
        }
        private bool validateDelete(CNItemDS cNItemDS, ErrorData errorData)
        {
            bool valid = true;

             return valid;
        }

        /// <summary>
        /// Usd in reports
        /// </summary>
        /// <param name="cNItemDS"></param>
        /// <param name="itMastID"></param>
        public  void fillByID(CNItemDS cNItemDS, string itMastID)
        {
            CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
            cNItemGroupDB.fillByID(cNItemDS, itMastID);
        }

        public  DataSet getCNItemGroupList(string filterCondiString)
        {
            CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
            return cNItemGroupDB.getCNItemGroupList(filterCondiString);
        }
        public DataSet getEntityProperty(string consItemId)
        {
            CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
            return cNItemGroupDB.getEntityProperty(consItemId);
        }

 
        public DataSet getCNItemGroups()
        {
            CNItemGroupDB cNItemGroupDB = new CNItemGroupDB();
            return cNItemGroupDB.getCNItemGroups();
        }
    }
    
}
