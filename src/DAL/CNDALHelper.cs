/*
 * Sets or checks the bill number on a transaction master row according to its NoEntryType. For
 * "0", replaceNewCNBillNumber takes a new number from NomastDB inside the caller's transaction and
 * stores BillNo with its parts. For other values it joins Pfix, Vcno and Sfix, and
 * validateCNBillNumber asks NomastDB to validate that entered number.
 */
using System;
using Common;
using Common.Model;
using DataAccess;
using System.Data;


namespace Consign.DAL
{
    class CNDALHelper
    {
        public void replaceNewCNBillNumber(DataRow myTranMastRow, IDbTransaction tran, DataBase dataBase)
        {
            //Get and setting the bill number
            if (myTranMastRow["NoEntryType"].ToString() == "0")
            {
                // The row must supply NoEntryType, LOCID, SECID, NoMastId and dt. getBrPfix is
                // called once with the LOCID value and once with the SECID value.
                LocDB locDB = new LocDB();
                String pFix = locDB.getBrPfix(myTranMastRow["LOCID"].ToString());
                String sFix = locDB.getBrPfix(myTranMastRow["SECID"].ToString());
                String noMastId = myTranMastRow["NoMastId"].ToString();
                string locId = myTranMastRow["LocId"].ToString();
                string secId = myTranMastRow["SecId"].ToString();

                NomastDB nomastDB = new NomastDB();
                // The number is requested on the caller's tran, so it is taken as part of the same
                // transaction as the bill.
                Number number = nomastDB.newBillNo(noMastId, locId, secId, pFix, sFix,
                                                   DateTime.Parse(myTranMastRow["dt"].ToString()),
                                                   tran, dataBase);
                // BillNo, Pfix, Vcno and Sfix are all overwritten with the values returned in
                // Number.
                myTranMastRow["BillNo"] = number.no;
                myTranMastRow["Pfix"] = number.pPfix;
                myTranMastRow["Vcno"] = number.vcNo;
                myTranMastRow["Sfix"] = number.sPfix;
            }
            else
            {
                // For a non-zero NoEntryType the stored parts are trimmed and joined; for example,
                // "A/", "7" and "" give "A/7".
                myTranMastRow["BillNo"] = myTranMastRow["Pfix"].ToString().Trim()
                                       + myTranMastRow["Vcno"].ToString().Trim()
                                       + myTranMastRow["Sfix"].ToString().Trim();
            }
        }
        public bool validateCNBillNumber(DataTable mySourceTable, IDbTransaction tran, DataBase dataBase)
        {
            bool returnValue = true;
            //Check for validate the manual billNo
            if (mySourceTable.Rows[0]["NoEntryType"].ToString() != "0")
            {
                // Only the first row is checked, against the BillNo and Dt columns of the same
                // table. NoEntryType "0" skips this and returns true.
                NomastDB nomastDB = new NomastDB();
                returnValue = nomastDB.validateMannualNo(mySourceTable.Rows[0], mySourceTable, "BillNo",
                                                        "Dt", tran, dataBase);
            }
            return returnValue;
        }
    }
}
