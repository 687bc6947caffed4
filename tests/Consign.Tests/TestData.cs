/*
 * Builds and saves the records the tests need on the sample rows LOC1, PARTIES, PARTY1 and
 * CNGROUP. addRow gives each row its id, plus either the common columns or a link to its bill. The
 * new* methods fill datasets without saving, while the save* methods insert and return the new id.
 * Arrival chains these into a rack, an item and an arrival bill that delivery notes are then built
 * against.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using Consign;
using Consign.DS;
using Xunit;

// Tests share the number series and the stock views of one database: they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Consign.Tests
{
    /// <summary>
    /// Builds records as a caller does, on the sample rows of db/setup.sh, with names new on every run
    /// </summary>
    static class TestData
    {
        /// <summary>
        /// These ids must already exist; nothing here creates them.
        /// </summary>
        public const string LocId = "LOC1", PartyId = "PARTIES", PartySubId = "PARTY1", BillGroupId = "CNGROUP";
        /// <summary>
        /// Set the first time TestData is used, so each test run saves one arrival and one delivery
        /// bill type on the NOAUTO series, and every test shares them.
        /// </summary>
        public static readonly string ArrivalTypeId = saveBillType(unique("Arrival"), "NOAUTO");
        public static readonly string DeliveryTypeId = saveBillType(unique("Delivery"), "NOAUTO");

        public static string unique(string name)
        {
            // Twelve hex digits of a new GUID make the name new on each run, so saved names never
            // meet the duplicate-name refusal from an earlier run.
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // A new row with its id and common columns; a line of a bill gets them from the bill
        public static DataRow addRow(DataTable table, DataRow bill = null, int slNo = 0)
        {
            DataRow row = table.NewRow();
            // Column 0 is taken to be the table's id.
            row[0] = BusinessHelper.NewPrimaryID(table.TableName);
            if (bill != null)
                Utility.FillLink(row, bill, "ConsABillMId", bill["ConsABillMID"].ToString(), slNo);
            else
            {
                row["LocID"] = LocId;
                row["EDt"] = DateTime.Now;
                row["PhID"] = "PH1";
                row["MID"] = "ADMIN";
            }
            table.Rows.Add(row);
            return row;
        }

        public static CNItemDS newItem(string name)
        {
            CNItemDS itemDS = new CNItemDS();
            addRow(itemDS.Tables["ConsItem"])["ItName"] = name;
            return itemDS;
        }

        public static string saveItem()
        {
            CNItemDS itemDS = newItem(unique("Item"));
            Assert.True(new CNItem().insert(itemDS, new ErrorData()));
            return itemDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString();
        }

        public static CNRackDS newRack(string name)
        {
            CNRackDS rackDS = new CNRackDS();
            addRow(rackDS.Tables["ConsRack"])["Name"] = name;
            return rackDS;
        }

        public static CNBillSetDS newBillType(string name, string noMastId)
        {
            CNBillSetDS billSetDS = new CNBillSetDS();
            DataRow billType = addRow(billSetDS.Tables["AllMast"]);
            billType["Name"] = name;
            billType["AllParentId"] = BillGroupId;
            billType["NoMastId"] = noMastId;
            // The BillTypeSet row is linked by the AllMastId that addRow has just given the bill
            // type, so it must be built after addRow.
            DataRow billTypeSet = billSetDS.Tables["BillTypeSet"].NewRow();
            billTypeSet["BillTypeSetId"] = BusinessHelper.NewPrimaryID("BillTypeSet");
            billTypeSet["AllMastId"] = billType["AllMastId"];
            billTypeSet["AcmastId"] = "CASH";
            billSetDS.Tables["BillTypeSet"].Rows.Add(billTypeSet);
            return billSetDS;
        }

        public static string saveBillType(string name, string noMastId)
        {
            CNBillSetDS billSetDS = newBillType(name, noMastId);
            Assert.True(new CNBillSet().insert(billSetDS, new ErrorData()));
            return billSetDS.Tables["AllMast"].Rows[0]["AllMastId"].ToString();
        }

        /// <summary>
        /// A bill (ConsABillM, ConsABillAdd) with one ConsRef_F line of the item; a delivery note
        /// names the ConsRefMId that it gives goods back from, and its arrival bill in ConsABills
        /// </summary>
        public static DataRow addBill(DataSet billDS, string billTypeId, string rackId, string itemId, decimal qty,
                                      string consRefMId = null, string aBillId = null)
        {
            DataRow bill = addRow(billDS.Tables["ConsABillM"]);
            bill["Dt"] = DateTime.Today;
            bill["VcTypeId"] = BillGroupId;
            bill["VcTypeSubId"] = billTypeId;
            bill["AcMastId"] = PartyId;
            bill["AcSubId"] = PartySubId;
            // ConsABillAdd and the ConsRef_F line are each given serial number 1 under the bill.
            DataRow billAdd = addRow(billDS.Tables["ConsABillAdd"], bill, 1);
            billAdd["Name"] = "Ravi Traders";
            billAdd["ConsRackID"] = rackId;
            DataRow line = addRow(billDS.Tables["ConsRef_F"], bill, 1);
            line["ConsItemId"] = itemId;
            line["Qty"] = qty;
            // TQty is always twice Qty, so 10 gives 20, and the tests' TQty stock figures rely on
            // this.
            line["TQty"] = qty * 2;
            line["ConsRackId"] = rackId;
            line["Dt"] = bill["Dt"];
            // Stays null for an arrival bill.
            line["ConsRefMId"] = consRefMId;
            if (aBillId != null)
                addRow(billDS.Tables["ConsABills"], bill, 1)["RefConsABillMId"] = aBillId;
            return bill;
        }

        public static decimal stock(string itemId)
        {
            // Stock of the item at LOC1 with no rack, consignment or party filter.
            return new CNStatus().getCurrentCNItStock(itemId, LocId, null, null, null, null);
        }
    }

    /// <summary>
    /// A rack, an item and an arrival bill of 10 of it from the sample party
    /// </summary>
    class Arrival
    {
        public readonly string RackId, ItemId, ABillId, ConsRefMId;
        /// <summary>
        /// The bill row inside the saved dataset. The tests expect its BillNo and VcNo to hold the
        /// numbers the save gave it.
        /// </summary>
        public readonly DataRow ABill;

        public Arrival(decimal qty = 10)
        {
            CNRackDS rackDS = TestData.newRack(TestData.unique("Rack"));
            Assert.True(new CNRack().insert(rackDS, new ErrorData()));
            RackId = rackDS.Tables["ConsRack"].Rows[0]["ConsRackID"].ToString();
            ItemId = TestData.saveItem();
            CNABillDS aBillDS = new CNABillDS();
            ABill = TestData.addBill(aBillDS, TestData.ArrivalTypeId, RackId, ItemId, qty);
            Assert.True(new CNABill().insert(aBillDS, new ErrorData()));
            ABillId = ABill["ConsABillMID"].ToString();
            // The ConsRefM row is expected to be added to the dataset by the save, since addBill
            // builds none.
            ConsRefMId = aBillDS.Tables["ConsRefM"].Rows[0]["ConsRefMID"].ToString();
        }

        public CNDNoteDS newDNote(decimal qty)
        {
            CNDNoteDS dNoteDS = new CNDNoteDS();
            // The note uses the arrival's rack and item and draws on its ConsRefMId and bill.
            TestData.addBill(dNoteDS, TestData.DeliveryTypeId, RackId, ItemId, qty, ConsRefMId, ABillId);
            return dNoteDS;
        }
    }
}
