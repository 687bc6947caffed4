/*
 * Carries five values as plain properties, each reading and writing its own private field with no
 * checks. The strings start as null and allowanySec starts at 0.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using Common.Model;
using Common;
using DataAccess;

namespace Consign.Model
{
    public class CNBillTypeAct
    {
        private string _AllMastID;
        private string _AllParentId;
        private string _AcmastID; 
        private string _SecID;
        private int _AllowanySec;
        
        public string allMastID
        {
            get { return _AllMastID; }
            set { _AllMastID = value; }
        }

        public string allParentID
        {
            get { return _AllParentId; }
            set { _AllParentId = value; }
        }

        public string acmastID
        {
            get { return _AcmastID; }
            set { _AcmastID = value; }
        }

        
        public string secID
        {
            get { return _SecID; }
            set { _SecID = value; }
        }
        
        /// <summary>
        /// Kept as an int, not a bool, so any integer is stored unchanged.
        /// </summary>
        public int allowanySec
        {
            get { return _AllowanySec; }
            set { _AllowanySec = value; }
        }

    }
}
