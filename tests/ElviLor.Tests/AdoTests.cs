/*
 * Checks the direct inserts: a staff row keeps the key the caller gives, and every cash flow added
 * singly or in a batch is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    public class AdoTests : Database
    {
        [Fact]
        public void InsertStaffKeepsTheCallersKey()
        {
            DaCommonADO.InsertStaff(42, "王五");

            Staff stored = Assert.Single(DaCommon<Staff>.GetAll());
            Assert.Equal(42, stored.Key);
            Assert.Equal("王五", stored.Name);
            // Memo was not given, and it reads back as an empty string.
            Assert.Equal("", stored.Memo);
        }

        [Fact]
        public void InsertCashFlowAndInsertBatchStoreEveryRow()
        {
            DaCommonADO.InsertCashFlow(new CashFlow { Type = -1, Category = 2, Amount = 12.5m, Date = new DateTime(2024, 5, 6), ProjectId = 3, StaffId = 4, AccountBookId = 1, Memo = "午餐" });
            // A null or empty batch adds nothing and does not throw, so only three rows are found
            // below.
            DaCommonADO.InsertBatch(null);
            DaCommonADO.InsertBatch(new List<CashFlow>());
            DaCommonADO.InsertBatch(new List<CashFlow>
            {
                new CashFlow { Type = 1, Amount = 1m, Date = new DateTime(2024, 5, 7), AccountBookId = 1, Memo = "" },
                new CashFlow { Type = 1, Amount = 2m, Date = new DateTime(2024, 5, 8), AccountBookId = 1, Memo = "" },
            });

            // DateTime.MinValue for both bounds means no date range; rows come back in date order,
            // which here is also the order they were added.
            List<CashFlow> all = DaCashFlow.GetList(1, DateTime.MinValue, DateTime.MinValue);
            Assert.Equal(new[] { 12.5m, 1m, 2m }, all.Select(c => c.Amount));
            CashFlow first = all[0];
            Assert.Equal((-1, 2, new DateTime(2024, 5, 6), 3, 4, "午餐"), (first.Type, first.Category, first.Date, first.ProjectId, first.StaffId, first.Memo));
        }
    }
}
