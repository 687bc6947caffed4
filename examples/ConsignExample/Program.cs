/*
 * Walks one consignment flow against the database: a rack, an item group with two items and two
 * bill types, then an arrival bill, a delivery note against it and a note asking for more than is
 * left, ending with the stock. Each save builds its rows in a typed DataSet through the add
 * helpers and hands the DataSet to the matching insert. Ids are set on the rows before the save,
 * so later steps read them straight from the rows.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using Consign;
using Consign.DS;

namespace ConsignExample
{
    /// <summary>
    /// Shows how a caller joins Consign's classes, against the sample rows of db/setup.sh: a rack,
    /// items, bill types, an arrival bill, a delivery note, a refused delivery note and the stock.
    /// </summary>
    class Program
    {
        const string LocId = "LOC1", PartyId = "PARTIES", PartySubId = "PARTY1", BillGroupId = "CNGROUP";
        /// <summary>
        /// Appended to every name so the rows of one run can be told apart from those of earlier
        /// runs; millisecond precision keeps two quick runs distinct.
        /// </summary>
        static readonly string run = DateTime.Now.ToString("yyyyMMddHHmmssfff");

        static void Main()
        {
            // Shared by every save in Main, so its messages pile up; the refused note's printout
            // also lists anything logged by the earlier saves.
            ErrorData errorData = new ErrorData();

            CNRackDS rackDS = new CNRackDS();
            DataRow rack = addRow(rackDS.Tables["ConsRack"]);
            rack["Name"] = "Rack " + run;
            new CNRack().insert(rackDS, errorData);

            // The group is saved in the same CNItemDS shape with no parent, and both items then
            // take its id as ItParentId.
            string groupId = saveItem(new CNItemGroup().insert, "Spices " + run, null);
            string[] itemIds = { saveItem(new CNItem().insert, "Pepper " + run, groupId),
                                 saveItem(new CNItem().insert, "Cardamom " + run, groupId) };
            string arrivalTypeId = saveBillType("Arrival " + run);
            string deliveryTypeId = saveBillType("Delivery " + run);

            // Goods received from the party: 10 of pepper and 5 of cardamom
            CNABillDS aBillDS = new CNABillDS();
            // Quantities pair with itemIds by index, 10 for pepper and 5 for cardamom; arrival
            // lines get no ConsRefMId, as they draw on no earlier bill.
            DataRow aBill = addBill(aBillDS, arrivalTypeId, rack["ConsRackID"], itemIds, new decimal[] { 10, 5 }, null);
            new CNABill().insert(aBillDS, errorData);
            Console.WriteLine("Arrival bill " + aBill["BillNo"]);

            // The party's pending arrival bills and their items
            CNABill cnABill = new CNABill();
            DataTable pendingBills = cnABill.getPendingABillByPartyMastID(PartyId, PartySubId, LocId).Tables[0];
            // Select on TrackNo with the new bill number prints True when exactly one pending row
            // matches it.
            Console.WriteLine("Pending arrival bills of the party: " + pendingBills.Rows.Count + ", "
                + aBill["BillNo"] + " among them: " + (pendingBills.Select("TrackNo = '" + aBill["BillNo"] + "'").Length == 1));
            DataTable pendingItems = cnABill.getPendingABIllByConsABillMID(aBill["ConsABillMID"].ToString()).Tables[0];
            string[] consRefMIds = new string[itemIds.Length];
            foreach (DataRow pendingItem in pendingItems.Rows)
            {
                Console.WriteLine("  " + pendingItem["ItName"] + ": " + pendingItem["BalQty"] + " pending");
                // Puts each pending line's ConsRefMId at its item's index in itemIds, so addBill
                // pairs every delivery line with the arrival line of the same item.
                consRefMIds[Array.IndexOf(itemIds, pendingItem["ConsItemId"].ToString())] = pendingItem["ConsRefMId"].ToString();
            }

            // Goods given back: 4 of pepper and 2 of cardamom, then 100 of each, more than is left
            CNDNoteDS dNoteDS = new CNDNoteDS();
            // Each delivery line carries the ConsRefMId it draws on: 4 of the 10 pepper and 2 of
            // the 5 cardamom.
            DataRow dNote = addBill(dNoteDS, deliveryTypeId, rack["ConsRackID"], itemIds, new decimal[] { 4, 2 }, consRefMIds);
            addLink(dNoteDS, dNote, aBill["ConsABillMID"]);
            new CNDNote().insert(dNoteDS, errorData);
            Console.WriteLine("Delivery note " + dNote["BillNo"]);

            CNDNoteDS tooMuchDS = new CNDNoteDS();
            // Asks 100 of each when only 10 − 4 = 6 pepper and 5 − 2 = 3 cardamom remain after the
            // first note; this note gets no ConsABills row.
            addBill(tooMuchDS, deliveryTypeId, rack["ConsRackID"], itemIds, new decimal[] { 100, 100 }, consRefMIds);
            // A false result marks the refusal; the reason comes back in errorData, not as an
            // exception.
            if (!new CNDNote().insert(tooMuchDS, errorData))
                Console.WriteLine("Refused: " + string.Join("; ", errorData.errorMessages));

            CNStatus cnStatus = new CNStatus();
            CNItem cnItem = new CNItem();
            foreach (string itemId in itemIds)
                Console.WriteLine("Stock of " + cnItem.getCNItNameByConsItemId(itemId) + ": "
                    + cnStatus.getCurrentCNItStock(itemId, LocId, null, null, null, null));
            // SQL fragment naming the two new items; the ids are hex strings from NewPrimaryID, so
            // they contain no quote.
            string itemFilter = "ConsRefDetAll.ConsItemId IN ('" + itemIds[0] + "', '" + itemIds[1] + "')";
            foreach (DataRow stock in cnStatus.getClosingStock(itemFilter).Tables[0].Rows)
                Console.WriteLine("Closing stock " + stock["ItName"] + ": " + stock["BalQty"]);
            foreach (DataRow stock in cnStatus.getStockPartyWise(itemFilter).Tables[0].Rows)
                Console.WriteLine("Stock of " + stock["PartyName"] + " (" + stock["AcNo"] + "), " + stock["ItName"] + ": " + stock["BalQty"]);
        }

        // A new row with its id and the columns every record carries; a line of a bill gets them
        // from the bill through Utility.FillLink
        static DataRow addRow(DataTable table, DataRow bill = null, int slNo = 0)
        {
            DataRow row = table.NewRow();
            // The id column must come first in the table; NewPrimaryID ignores the table name and
            // returns a fresh GUID of 32 hex digits.
            row[0] = BusinessHelper.NewPrimaryID(table.TableName);
            // Every bill table links through ConsABillMId, so the address, the lines and the
            // arrival link all take the bill's ConsABillMID, and FillLink copies LocID, EDt, PhID
            // and TNo from the bill.
            if (bill != null)
                Utility.FillLink(row, bill, "ConsABillMId", bill["ConsABillMID"].ToString(), slNo);
            else
            {
                // Master rows have no master to copy from, so they get the location, entry time,
                // PhID and MID here.
                row["LocID"] = LocId;
                row["EDt"] = DateTime.Now;
                row["PhID"] = "PH1";
                row["MID"] = "ADMIN";
            }
            // The row enters the table as Added, which is what makes UpdateDataset insert it.
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Saves one ConsItem row through the given insert and returns its id, which exists before
        /// the save; the insert's result and its own ErrorData are not looked at.
        /// </summary>
        static string saveItem(Func<CNItemDS, ErrorData, bool> insert, string name, string parentId)
        {
            CNItemDS itemDS = new CNItemDS();
            DataRow item = addRow(itemDS.Tables["ConsItem"]);
            item["ItName"] = name;
            item["ItParentId"] = parentId;
            insert(itemDS, new ErrorData());
            return item["ConsItemID"].ToString();
        }

        static string saveBillType(string name)
        {
            CNBillSetDS billSetDS = new CNBillSetDS();
            DataRow billType = addRow(billSetDS.Tables["AllMast"]);
            billType["Name"] = name;
            billType["AllParentId"] = BillGroupId;
            billType["NoMastId"] = "NOAUTO";
            // Filled by hand instead of through addRow, since BillTypeSet has none of the LocID,
            // EDt, PhID and MID columns.
            DataRow billTypeSet = billSetDS.Tables["BillTypeSet"].NewRow();
            billTypeSet["BillTypeSetId"] = BusinessHelper.NewPrimaryID("BillTypeSet");
            billTypeSet["AllMastId"] = billType["AllMastId"];
            billSetDS.Tables["BillTypeSet"].Rows.Add(billTypeSet);
            new CNBillSet().insert(billSetDS, new ErrorData());
            return billType["AllMastId"].ToString();
        }

        // The bill (ConsABillM, ConsABillAdd) and a ConsRef_F line for each item
        static DataRow addBill(DataSet billDS, string billTypeId, object rackId, string[] itemIds, decimal[] quantities, string[] consRefMIds)
        {
            DataRow bill = addRow(billDS.Tables["ConsABillM"]);
            bill["Dt"] = DateTime.Today;
            bill["VcTypeId"] = BillGroupId;
            bill["VcTypeSubId"] = billTypeId;
            bill["AcMastId"] = PartyId;
            bill["AcSubId"] = PartySubId;
            // The address row takes SlNo 1; the item lines are numbered 1, 2 and so on from i + 1.
            DataRow billAdd = addRow(billDS.Tables["ConsABillAdd"], bill, 1);
            billAdd["Name"] = "Ravi Traders";
            billAdd["ConsRackID"] = rackId;
            for (int i = 0; i < itemIds.Length; i++)
            {
                DataRow line = addRow(billDS.Tables["ConsRef_F"], bill, i + 1);
                line["ConsItemId"] = itemIds[i];
                // quantities must be at least as long as itemIds, and so must consRefMIds when
                // given.
                line["Qty"] = quantities[i];
                line["ConsRackId"] = rackId;
                line["Dt"] = bill["Dt"];
                if (consRefMIds != null)
                    line["ConsRefMId"] = consRefMIds[i];
            }
            return bill;
        }

        // The arrival bill that a delivery note gives goods back from
        static void addLink(CNDNoteDS dNoteDS, DataRow dNote, object aBillId)
        {
            // SlNo 1, as the note links to a single arrival bill; FillLink makes the row's
            // ConsABillMId the note's own id, while RefConsABillMId names the arrival bill.
            DataRow link = addRow(dNoteDS.Tables["ConsABills"], dNote, 1);
            link["RefConsABillMId"] = aBillId;
            link["AcmastId"] = PartyId;
            link["AcSubId"] = PartySubId;
        }
    }
}
