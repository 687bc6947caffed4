/*
 * Exercises each consignment job end to end against the database: items, item groups, racks, bill
 * types, arrival bills, delivery notes, stock status and the postAnyWay path. Each test builds its
 * records through TestData and Arrival with unique names and saves them. It then reads them back
 * into a fresh dataset with fillByID, edits and updates them, and checks the list and lookup
 * methods. Last, it deletes them and checks they are gone. Stock is read through TestData.stock,
 * so each expected number follows from quantities the test itself entered.
 */
using System;
using System.Data;
using Common;
using Consign;
using Consign.DS;
using Xunit;

namespace Consign.Tests
{
    /// <summary>
    /// One test a job, through the public classes as a caller joins them
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The read methods are checked on the first table of the DataSet they return.
        /// </summary>
        static DataTable table(DataSet ds)
        {
            return ds.Tables[0];
        }

        /// <summary>
        /// True when the first table has a row whose column equals value. The value is set in
        /// single quotes inside the DataTable filter, so it is compared as a string, which suits
        /// the id columns passed here.
        /// </summary>
        static bool has(DataSet ds, string column, object value)
        {
            return table(ds).Select(column + " = '" + value + "'").Length > 0;
        }

        [Fact]
        public void ItemsAreKept()
        {
            CNItem cnItem = new CNItem();
            string name = TestData.unique("Pepper");
            CNItemDS itemDS = TestData.newItem(name);
            Assert.True(cnItem.insert(itemDS, new ErrorData()));
            string itemId = itemDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString();
            // The second name extends the first, so the LIKE filter below matches both and only
            // their order is left to check.
            Assert.True(cnItem.insert(TestData.newItem(name + " white"), new ErrorData()));
            // the list is newest first
            Assert.Equal(name + " white", table(cnItem.getCNItemList("ItName LIKE '" + name + "%'")).Rows[0]["ItName"]);

            // A fresh dataset filled from the database, so the update works on what was saved
            // rather than on the rows still held in itemDS.
            CNItemDS filled = new CNItemDS();
            cnItem.fillByID(filled, itemId);
            filled.Tables["ConsItem"].Rows[0]["ItName"] = name + " black";
            Assert.True(cnItem.update(filled, new ErrorData()));

            Assert.Equal(name + " black", cnItem.getCNItNameByConsItemId(itemId));
            // The row was built by TestData.newItem with no Type value, and the properties are
            // expected to report 2.
            Assert.Equal(2, cnItem.getCNItemProperties(itemId).type);
            // The name is now unique("Pepper") plus " black", still starting with "Pepper". The
            // broad prefix filter must therefore find it by id among rows left by other runs.
            Assert.True(has(cnItem.getCNItemList("ItName LIKE 'Pepper%'"), "ConsItemID", itemId));
            Assert.Equal(1, table(cnItem.getEntityProperty(itemId)).Rows.Count);

            // After deleting through the filled dataset, neither the unfiltered list nor the
            // entity lookup may return the id.
            Assert.True(cnItem.delete(filled, new ErrorData()));
            Assert.False(has(cnItem.getCNItemList("1 = 1"), "ConsItemID", itemId));
            Assert.Equal(0, table(cnItem.getEntityProperty(itemId)).Rows.Count);
        }

        [Fact]
        public void ItemGroupsAreKept()
        {
            CNItemGroup cnItemGroup = new CNItemGroup();
            // A group is built with the same item helper and ConsItem table; only the CNItemGroup
            // class differs.
            CNItemDS groupDS = TestData.newItem(TestData.unique("Spices"));
            Assert.True(cnItemGroup.insert(groupDS, new ErrorData()));
            string groupId = groupDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString();

            CNItemDS filled = new CNItemDS();
            cnItemGroup.fillByID(filled, groupId);
            filled.Tables["ConsItem"].Rows[0]["ItAliasName"] = "Masala";
            Assert.True(cnItemGroup.update(filled, new ErrorData()));

            Assert.Equal("Masala", table(cnItemGroup.getEntityProperty(groupId)).Rows[0]["ItAliasName"]);
            Assert.True(has(cnItemGroup.getCNItemGroupList("1 = 1"), "ConsItemID", groupId));
            Assert.True(has(cnItemGroup.getCNItemGroups(), "ConsItemID", groupId));

            Assert.True(cnItemGroup.delete(filled, new ErrorData()));
            Assert.False(has(cnItemGroup.getCNItemGroupList("1 = 1"), "ConsItemID", groupId));
        }

        [Fact]
        public void RacksAreKept()
        {
            CNRack cnRack = new CNRack();
            CNRackDS rackDS = TestData.newRack(TestData.unique("Rack"));
            Assert.True(cnRack.insert(rackDS, new ErrorData()));
            string rackId = rackDS.Tables["ConsRack"].Rows[0]["ConsRackID"].ToString();

            CNRackDS filled = new CNRackDS();
            cnRack.fillByID(filled, rackId);
            string name = TestData.unique("Godown");
            filled.Tables["ConsRack"].Rows[0]["Name"] = name;
            Assert.True(cnRack.update(filled, new ErrorData()));

            Assert.Equal(name, table(cnRack.getEntityProperty(rackId)).Rows[0]["Name"]);
            // A rack saved without a parent is expected to list "#ROOT" as its ParentId.
            Assert.Equal("#ROOT", table(cnRack.getCNRackList("1 = 1")).Select("ConsRackID = '" + rackId + "'")[0]["ParentId"]);
            Assert.True(has(cnRack.getConsRacks(), "ConsRackId", rackId));

            Assert.True(cnRack.delete(filled, new ErrorData()));
            Assert.False(has(cnRack.getConsRacks(), "ConsRackId", rackId));
        }

        [Fact]
        public void BillTypesAreKeptUnderTheGroupWithTheirAllList()
        {
            CNBillSet cnBillSet = new CNBillSet();
            // The sample group must already be listed, since every bill type built by TestData is
            // put under it.
            Assert.True(has(cnBillSet.getCNBillGroups(), "AllMastId", TestData.BillGroupId));
            string billTypeId = TestData.saveBillType(TestData.unique("Arrival"), "NOAUTO");
            // Counts AllList rows afresh on each call, so the same lambda checks the count after
            // save, update and delete.
            Func<int> allList = () => allListCount(billTypeId);

            CNBillSetDS filled = new CNBillSetDS();
            cnBillSet.fillByID(filled, billTypeId);
            DataRow billType = filled.Tables["AllMast"].Rows[0];
            Assert.Equal("#CN", billType["AllGrpCode"]);
            Assert.Equal(2, Convert.ToInt32(billType["Type"]));
            // Saving the bill type is expected to write two AllList rows. Updating must keep two
            // rather than add more, and deleting must remove both.
            Assert.Equal(2, allList());

            billType["Remarks"] = "changed";
            Assert.True(cnBillSet.update(filled, new ErrorData()));
            Assert.Equal(2, allList());
            Assert.True(has(cnBillSet.getCNBillTypeList("1 = 1"), "AllMastId", billTypeId));
            // The account comes from the BillTypeSet row that TestData.newBillType adds with CASH.
            Assert.Equal("CASH", cnBillSet.getcnBillTypeProperties(billTypeId).acmastID);
            Assert.Equal(TestData.BillGroupId, cnBillSet.getcnBillTypeProperties(billTypeId).allParentID);

            Assert.True(cnBillSet.delete(filled, new ErrorData()));
            Assert.Equal(0, allList());
            Assert.False(has(cnBillSet.getCNBillTypeList("1 = 1"), "AllMastId", billTypeId));
        }

        static int allListCount(string allMastId)
        {
            // Reads the AllList rows of one AllMastId through DataAccess directly, bypassing the
            // Consign classes. The using block closes the connection once the fill is done.
            DataAccess.AllListDS allListDS = new DataAccess.AllListDS();
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
                dataBase.FillDatasetByID(allListDS, connection, "AllMastId", allMastId);
            return allListDS.Tables["AllList"].Rows.Count;
        }

        [Fact]
        public void ArrivalBillsRaiseTheStock()
        {
            // Arrival saves a rack, an item and an arrival bill of 10. The bill number is read
            // from the same row the save worked on.
            Arrival arrival = new Arrival(10);
            CNABill cnABill = new CNABill();
            Assert.StartsWith("BR/", arrival.ABill["BillNo"].ToString());
            Assert.Equal(10, TestData.stock(arrival.ItemId));

            CNABillDS filled = new CNABillDS();
            cnABill.fillByID(filled, arrival.ABillId);
            // One ConsRefDet row is expected for the single ConsRef_F line that TestData.addBill
            // builds.
            Assert.Equal(1, filled.Tables["ConsRefDet"].Rows.Count);
            // Raising the line from 10 to 12 must give a stock of 12, not 22, so the update
            // replaces the quantity rather than adding to it.
            filled.Tables["ConsRef_F"].Rows[0]["Qty"] = 12m;
            Assert.True(cnABill.update(filled, new ErrorData()));
            Assert.Equal(12, TestData.stock(arrival.ItemId));

            Assert.Equal(arrival.ABill["BillNo"], table(cnABill.getentityproperty(arrival.ABillId)).Rows[0]["BillNo"]);
            Assert.Equal(arrival.ItemId, table(cnABill.getCnItemListByConsABillMId(arrival.ABillId)).Rows[0]["ConsItemId"]);
            Assert.True(has(cnABill.getABillList("ConsABillM.VcTypeSubId = '" + TestData.ArrivalTypeId + "'"), "ConsABillMID", arrival.ABillId));
            // The pending list for the sample party, sub account and location must hold the bill.
            // All 12 should still be pending, since nothing has gone out.
            Assert.True(has(cnABill.getPendingABillByPartyMastID(TestData.PartyId, TestData.PartySubId, TestData.LocId), "ConsABillMID", arrival.ABillId));
            Assert.Equal(12m, table(cnABill.getPendingABIllByConsABillMID(arrival.ABillId)).Rows[0]["BalQty"]);
            DataRow printed = table(cnABill.getABill(arrival.ABillId)).Rows[0];
            // The printed name is the ConsABillAdd name set by TestData.addBill.
            Assert.Equal("Ravi Traders", printed["NameK"]);
            Assert.Equal(12m, printed["Qty"]);

            Assert.True(cnABill.delete(filled, new ErrorData()));
            Assert.Equal(0, TestData.stock(arrival.ItemId));
            Assert.False(has(cnABill.getABillList("1 = 1"), "ConsABillMID", arrival.ABillId));
            // After the delete, the bill must be gone even from the party's pending list when no
            // sub account or location is given.
            Assert.False(has(cnABill.getPendingABillByPartyMastID(TestData.PartyId, null, null), "ConsABillMID", arrival.ABillId));
        }

        [Fact]
        public void DeliveryNotesTakeStockAndGiveItBackOnDelete()
        {
            Arrival arrival = new Arrival(10);
            CNDNote cnDNote = new CNDNote();
            // A delivery note of 4 against the arrival's ConsRefMId and bill; 10 − 4 leaves 6.
            CNDNoteDS dNoteDS = arrival.newDNote(4);
            Assert.True(cnDNote.insert(dNoteDS, new ErrorData()));
            string dNoteId = dNoteDS.Tables["ConsABillM"].Rows[0]["ConsABillMID"].ToString();
            Assert.StartsWith("BR/", dNoteDS.Tables["ConsABillM"].Rows[0]["BillNo"].ToString());
            Assert.Equal(6, TestData.stock(arrival.ItemId));

            CNDNoteDS filled = new CNDNoteDS();
            cnDNote.fillByID(filled, dNoteId);
            filled.Tables["ConsRef_F"].Rows[0]["Qty"] = 5m;
            Assert.True(cnDNote.update(filled, new ErrorData()));
            // Editing 4 to 5 leaves 10 − 5 = 5, and deleting the note gives all 10 back.
            Assert.Equal(5, TestData.stock(arrival.ItemId));

            Assert.True(has(cnDNote.getDNoteList("ConsABillM.VcTypeSubId = '" + TestData.DeliveryTypeId + "'"), "ConsABillMID", dNoteId));
            // The note's link to its arrival bill shows as TrackNo, which holds the arrival's bill
            // number.
            Assert.Equal(arrival.ABill["BillNo"], table(cnDNote.getConsABillsByConsABillMId(dNoteId)).Rows[0]["TrackNo"]);
            Assert.Equal(5m, table(cnDNote.getDNote(dNoteId)).Rows[0]["Qty"]);
            Assert.Equal(dNoteDS.Tables["ConsABillM"].Rows[0]["BillNo"], table(cnDNote.getentityproperty(dNoteId)).Rows[0]["BillNo"]);
            Assert.Equal(arrival.ItemId, table(cnDNote.getCnItemListByConsABillMId(dNoteId)).Rows[0]["ConsItemId"]);

            Assert.True(cnDNote.delete(filled, new ErrorData()));
            Assert.Equal(10, TestData.stock(arrival.ItemId));
        }

        [Fact]
        public void StockStatusFollowsTheBills()
        {
            Arrival arrival = new Arrival(10);
            Assert.True(new CNDNote().insert(arrival.newDNote(3), new ErrorData()));
            CNStatus cnStatus = new CNStatus();

            // 10 in and 3 out leave 7 for the party and sub account across all locations ("#ALL"),
            // for this consignment and rack.
            Assert.Equal(7, cnStatus.getCurrentCNItStock(arrival.ItemId, "#ALL", arrival.ConsRefMId, arrival.RackId, TestData.PartyId, TestData.PartySubId));
            // TQty is twice Qty in TestData.addBill, so 20 in and 6 out leave 14.
            Assert.Equal(14, cnStatus.getCurrentCNItTStock(arrival.ItemId, TestData.LocId, arrival.ConsRefMId, arrival.RackId));
            // The bills are on the sample party, so the CASH account holds none of this item.
            Assert.Equal(0, cnStatus.getCurrentCNItStock(arrival.ItemId, TestData.LocId, null, null, "CASH", null));
            string filter = "ConsRefDetAll.ConsItemId = '" + arrival.ItemId + "'";
            DataRow closing = table(cnStatus.getClosingStock(filter)).Rows[0];
            Assert.Equal(7m, closing["BalQty"]);
            Assert.Equal(14m, closing["BalTqty"]);
            DataRow partyWise = table(cnStatus.getStockPartyWise(filter)).Rows[0];
            Assert.Equal("Ravi Traders", partyWise["PartyName"]);
            // The party-wise row carries the party name from the bill and an account name, with
            // the same balance of 7.
            Assert.Equal("Consignors", partyWise["Account"]);
            Assert.Equal(7m, partyWise["BalQty"]);
        }

        [Fact]
        public void PostAnyWaySavesAsIs()
        {
            // postAnyWay is called with several EntryEnum values for new records and with MODIFY
            // for an edit; each record is then read back.
            CNItemDS itemDS = TestData.newItem(TestData.unique("Clove"));
            Assert.True(new CNItem().postAnyWay(itemDS, EntryEnum.New));
            string itemId = itemDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString();
            Assert.Equal(itemDS.Tables["ConsItem"].Rows[0]["ItName"], new CNItem().getCNItNameByConsItemId(itemId));

            CNItemDS groupDS = TestData.newItem(TestData.unique("Herbs"));
            // The group row gets Type 1 before posting.
            groupDS.Tables["ConsItem"].Rows[0]["Type"] = 1;
            Assert.True(new CNItemGroup().postAnyWay(groupDS, EntryEnum.Insert));
            Assert.Equal(1, table(new CNItemGroup().getEntityProperty(groupDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString())).Rows.Count);

            CNRackDS rackDS = TestData.newRack(TestData.unique("Rack"));
            Assert.True(new CNRack().postAnyWay(rackDS, EntryEnum.NEW_ENTRY));
            Assert.Equal(1, table(new CNRack().getEntityProperty(rackDS.Tables["ConsRack"].Rows[0]["ConsRackID"].ToString())).Rows.Count);

            CNBillSetDS billSetDS = TestData.newBillType(TestData.unique("Bill"), "NOAUTO");
            Assert.True(new CNBillSet().postAnyWay(billSetDS, EntryEnum.NEW_ENTRY));
            Assert.Equal("CASH", new CNBillSet().getcnBillTypeProperties(billSetDS.Tables["AllMast"].Rows[0]["AllMastId"].ToString()).acmastID);

            Arrival arrival = new Arrival(10);
            CNABillDS aBillDS = new CNABillDS();
            new CNABill().fillByID(aBillDS, arrival.ABillId);
            // The quantity is changed on ConsRefDet's PurchQty rather than on ConsRef_F, and the
            // stock is expected to follow it to 9.
            aBillDS.Tables["ConsRefDet"].Rows[0]["PurchQty"] = 9m;
            Assert.True(new CNABill().postAnyWay(aBillDS, EntryEnum.MODIFY));
            Assert.Equal(9, TestData.stock(arrival.ItemId));

            CNDNoteDS dNoteDS = arrival.newDNote(2);
            Assert.True(new CNDNote().postAnyWay(dNoteDS, EntryEnum.Insert));
            Assert.Equal(1, table(new CNDNote().getentityproperty(dNoteDS.Tables["ConsABillM"].Rows[0]["ConsABillMID"].ToString())).Rows.Count);
            // Unlike insert, posting a delivery note of 2 this way is expected to leave the stock
            // at 9.
            Assert.Equal(9, TestData.stock(arrival.ItemId));
        }
    }
}
