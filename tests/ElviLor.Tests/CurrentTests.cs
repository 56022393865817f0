/*
 * Checks that receivables and payables are summed by type alone, with or without a project, and
 * that deleting a row lowers its sum.
 */
using System;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    public class CurrentTests : Database
    {
        [Fact]
        public void ReceivablesAndPayablesAreTotalledPerType()
        {
            // An empty table gives 0, not an error.
            Assert.Equal(0m, DaCurrent.GetTotal(1));
            DateTime date = new DateTime(2024, 4, 1);
            DaCommon<Current>.Add(new Current { Type = 1, Amount = 100.5m, Date = date, ProjectId = -1 });
            DaCommon<Current>.Add(new Current { Type = 1, Amount = 50m, Date = date, ProjectId = 3 });
            DaCommon<Current>.Add(new Current { Type = -1, Amount = 30m, Date = date, ProjectId = 3 });

            Assert.Equal(150.5m, DaCurrent.GetTotal(1));
            Assert.Equal(30m, DaCurrent.GetTotal(-1));

            int total = 0;
            // The list is newest first, so [0] is the payable of 30, added last.
            Current newest = DaCommon<Current>.GetList(1, 20, ref total)[0];
            Assert.Equal(3, total);
            DaCommon<Current>.Delete(newest.Key);
            Assert.Equal(0m, DaCurrent.GetTotal(-1));
        }
    }
}
