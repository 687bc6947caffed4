/*
 * Checks the rules the consignment jobs keep, each against the live database. Live names are
 * unique per kind, and item groups list only live groups. Automatic numbers rise by one and manual
 * numbers do not repeat. Stock cannot go below zero through a delivery note or an arrival edit,
 * and a save on an item waits while another transaction holds a lock on its row.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common;
using Consign;
using Consign.DS;
using Npgsql;
using Xunit;

namespace Consign.Tests
{
    /// <summary>
    /// The rules that the jobs rest on
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ADuplicateLiveNameIsRefused()
        {
            string name = TestData.unique("Nutmeg");
            CNItemDS first = TestData.newItem(name);
            Assert.True(new CNItem().insert(first, new ErrorData()));
            // A second live item of the same name must fail by throwing rather than by returning
            // false.
            Assert.ThrowsAny<Exception>(() => new CNItem().insert(TestData.newItem(name), new ErrorData()));
            CNItemDS other = TestData.newItem(TestData.unique("Mace"));
            Assert.True(new CNItem().insert(other, new ErrorData()));
            other.Tables["ConsItem"].Rows[0]["ItName"] = name;
            // Renaming another item onto the taken name is refused the same way.
            Assert.ThrowsAny<Exception>(() => new CNItem().update(other, new ErrorData()));
            // once deleted, the name is free again
            Assert.True(new CNItem().delete(first, new ErrorData()));
            Assert.True(new CNItem().insert(TestData.newItem(name), new ErrorData()));

            string groupName = TestData.unique("Seeds");
            Assert.True(new CNItemGroup().insert(TestData.newItem(groupName), new ErrorData()));
            // Groups, racks and bill types refuse a repeated name in the same way.
            Assert.ThrowsAny<Exception>(() => new CNItemGroup().insert(TestData.newItem(groupName), new ErrorData()));

            string rackName = TestData.unique("Rack");
            Assert.True(new CNRack().insert(TestData.newRack(rackName), new ErrorData()));
            Assert.ThrowsAny<Exception>(() => new CNRack().insert(TestData.newRack(rackName), new ErrorData()));

            string billName = TestData.unique("Bill");
            TestData.saveBillType(billName, "NOAUTO");
            Assert.ThrowsAny<Exception>(() => new CNBillSet().insert(TestData.newBillType(billName, "NOAUTO"), new ErrorData()));
        }

        [Fact]
        public void ItemGroupsListLiveGroupsOnly()
        {
            CNItemDS groupDS = TestData.newItem(TestData.unique("Dry fruits"));
            Assert.True(new CNItemGroup().insert(groupDS, new ErrorData()));
            string groupId = groupDS.Tables["ConsItem"].Rows[0]["ConsItemID"].ToString();
            // A plain item saved through CNItem must not show among the groups either.
            string itemId = TestData.saveItem();
            Assert.True(new CNItemGroup().delete(groupDS, new ErrorData()));

            DataTable groups = new CNItemGroup().getCNItemGroups().Tables[0];
            // Both ids are checked at once: the deleted group and the plain item must both be
            // missing.
            Assert.Empty(groups.Select("ConsItemID IN ('" + groupId + "', '" + itemId + "')"));
        }

        [Fact]
        public void AutomaticNumbersFollowInSequenceAndManualNumbersDoNotRepeat()
        {
            Arrival first = new Arrival(1);
            Arrival second = new Arrival(1);
            // Two arrivals saved one after the other take consecutive numbers of the same series,
            // for example 41 then 42. The bill number is "BR/" followed by that number.
            Assert.Equal(Convert.ToInt32(first.ABill["VcNo"]) + 1, Convert.ToInt32(second.ABill["VcNo"]));
            Assert.Equal("BR/" + second.ABill["VcNo"], second.ABill["BillNo"]);

            string manualTypeId = TestData.saveBillType(TestData.unique("Manual"), "NOMANUAL");
            // A random number between 1 and 999999, so reruns on the same database rarely meet a
            // number already taken in the series.
            int vcNo = new Random().Next(1, 1000000);
            // Each call builds a new dataset with new ids but the same prefix and number, so the
            // second call gives a distinct bill that repeats the number.
            Func<CNABillDS> manualBill = () =>
            {
                CNABillDS aBillDS = new CNABillDS();
                DataRow bill = TestData.addBill(aBillDS, manualTypeId, first.RackId, first.ItemId, 1);
                bill["Pfix"] = "M/";
                bill["VcNo"] = vcNo;
                return aBillDS;
            };
            CNABillDS saved = manualBill();
            Assert.True(new CNABill().insert(saved, new ErrorData()));
            // For a manual series, the bill number is the prefix and number the caller set.
            Assert.Equal("M/" + vcNo, saved.Tables["ConsABillM"].Rows[0]["BillNo"]);
            Assert.ThrowsAny<Exception>(() => new CNABill().insert(manualBill(), new ErrorData()));
        }

        [Fact]
        public void ADeliveryNoteOverTheStockIsRefused()
        {
            Arrival arrival = new Arrival(10);
            ErrorData errorData = new ErrorData();
            // Taking 11 out of a stock of 10 is refused: false is returned, an error message is
            // recorded and the stock does not change. Taking exactly 10 is allowed and leaves 0.
            Assert.False(new CNDNote().insert(arrival.newDNote(11), errorData));
            Assert.True(errorData.isError);
            Assert.Contains("moving to negetive", errorData.errorMessages[0]);
            Assert.Equal(10, TestData.stock(arrival.ItemId));

            Assert.True(new CNDNote().insert(arrival.newDNote(10), new ErrorData()));
            Assert.Equal(0, TestData.stock(arrival.ItemId));
        }

        [Fact]
        public async Task ASaveOnAnItemWaitsWhileAnotherHoldsIt()
        {
            Arrival arrival = new Arrival(10);
            using (NpgsqlConnection connection = (NpgsqlConnection)new DataAccess.DataBase().GetConnection())
            using (NpgsqlTransaction tran = connection.BeginTransaction())
            {
                // Locks the item row inside a transaction of its own, as another save would hold
                // it.
                NpgsqlCommand holdItem = new NpgsqlCommand("SELECT ConsItemId FROM ConsItem WHERE ConsItemId = @id FOR UPDATE", connection, tran);
                holdItem.Parameters.AddWithValue("id", arrival.ItemId);
                holdItem.ExecuteScalar();
                // The save runs on another thread so the test can watch it wait.
                Task<bool> save = Task.Run(() => new CNDNote().insert(arrival.newDNote(6), new ErrorData()));
                // After 1.5 seconds the save must still be waiting on the lock. Committing
                // releases it, and the save then goes through, leaving 10 − 6 = 4.
                await Task.Delay(1500);
                Assert.False(save.IsCompleted);
                tran.Commit();
                Assert.True(await save);
            }
            Assert.Equal(4, TestData.stock(arrival.ItemId));
        }

        [Fact]
        public void AnArrivalBillWhoseGoodsWentOutCannotBeDeletedNorCutBelowThat()
        {
            Arrival arrival = new Arrival(10);
            Assert.True(new CNDNote().insert(arrival.newDNote(6), new ErrorData()));

            CNABillDS filled = new CNABillDS();
            new CNABill().fillByID(filled, arrival.ABillId);
            // With 6 already delivered, cutting the arrival from 10 to 5 would leave −1, so it is
            // refused.
            filled.Tables["ConsRef_F"].Rows[0]["Qty"] = 5m;
            ErrorData errorData = new ErrorData();
            Assert.False(new CNABill().update(filled, errorData));
            Assert.True(errorData.isError);

            // Each attempt fills a fresh dataset so that the refused edit does not carry into the
            // next save.
            filled = new CNABillDS();
            new CNABill().fillByID(filled, arrival.ABillId);
            // Deleting the arrival would take away goods that have already gone out, so it fails
            // and the stock stays at 10 − 6 = 4.
            Assert.False(new CNABill().delete(filled, new ErrorData()));
            Assert.Equal(4, TestData.stock(arrival.ItemId));

            filled = new CNABillDS();
            new CNABill().fillByID(filled, arrival.ABillId);
            // Cutting to exactly the 6 delivered is allowed and leaves 0.
            filled.Tables["ConsRef_F"].Rows[0]["Qty"] = 6m;
            Assert.True(new CNABill().update(filled, new ErrorData()));
            Assert.Equal(0, TestData.stock(arrival.ItemId));
        }
    }
}
