/*
 * Each test adds cash flows through a helper that defaults to no project (-1), no staff (-1) and
 * book 1. It then checks which amounts the search, the totals and the report queries return.
 * Search reads page 1 of 20 and keeps only the amounts, so each array shows both the filter and
 * the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using ElviLor.SubControls;
using Xunit;

namespace ElviLor.Tests
{
    /// <summary>
    /// The cash-flow screen's search and totals, and the reports' queries.
    /// </summary>
    public class CashFlowTests : Database
    {
        /// <summary>
        /// MinValue stands for an open date bound in every query here.
        /// </summary>
        private static readonly DateTime Any = DateTime.MinValue;
        private static readonly DateTime Day = new DateTime(2024, 1, 10);

        private static void Add(int type, decimal amount, DateTime date, int category = 1, int project = -1, int staff = -1, int book = 1)
        {
            DaCommon<CashFlow>.Add(new CashFlow { Type = type, Category = category, Amount = amount, Date = date, ProjectId = project, StaffId = staff, AccountBookId = book, Memo = "" });
        }

        /// <summary>
        /// The defaults mean no filter: book, category, project and staff -1, type 0, and default
        /// dates, which equal MinValue.
        /// </summary>
        private static decimal[] Search(int book = -1, int type = 0, int category = -1, DateTime start = default, DateTime end = default, int project = -1, int staff = -1)
        {
            int total = 0;
            return DaCashFlow.GetList(1, 20, book, type, category, start, end, project, staff, ref total).Select(c => c.Amount).ToArray();
        }

        [Fact]
        public void SearchAppliesEachFilterPagesNewestFirstAndTotals()
        {
            Add(1, 10m, Day, category: 1, project: 5, staff: 7, book: 1);
            Add(-1, 20m, Day.AddDays(1), category: 2, project: 6, book: 1);
            Add(-1, 40m, Day.AddDays(2), category: 2, staff: 7, book: 2);

            Assert.Equal(new[] { 40m, 20m, 10m }, Search());
            Assert.Equal(new[] { 40m, 20m }, Search(type: -1));
            Assert.Equal(new[] { 10m }, Search(category: 1));
            // Both bounds are inclusive: using the same day for start and end keeps that day's
            // row.
            Assert.Equal(new[] { 20m }, Search(start: Day.AddDays(1), end: Day.AddDays(1)));
            Assert.Equal(new[] { 10m }, Search(project: 5));
            Assert.Equal(new[] { 40m, 10m }, Search(staff: 7));
            Assert.Equal(new[] { 40m }, Search(book: 2));

            int total = 0;
            // Page 2 of size 2 holds only the third newest row, while total still counts all three
            // matches.
            List<CashFlow> page2 = DaCashFlow.GetList(2, 2, -1, 0, -1, Any, Any, -1, -1, ref total);
            Assert.Equal(10m, Assert.Single(page2).Amount);
            Assert.Equal(3, total);

            // GetTotal takes the search filters without paging; type -1 sums the outcomes 20 + 40
            // = 60 and leaves out the income of 10. Book 3 has no rows and gives 0.
            Assert.Equal(60m, DaCashFlow.GetTotal(-1, -1, -1, Any, Any, -1, -1));
            Assert.Equal(10m, DaCashFlow.GetTotal(-1, 1, -1, Any, Any, -1, 7));
            Assert.Equal(0m, DaCashFlow.GetTotal(3, 1, -1, Any, Any, -1, -1));
        }

        [Fact]
        public void ReportQueriesSelectTheirEntries()
        {
            Add(1, 10m, new DateTime(2024, 2, 1), project: 5);
            Add(-1, 20m, new DateTime(2024, 1, 1), staff: 7);
            Add(-1, 40m, new DateTime(2024, 3, 1));
            Add(-1, 1m, new DateTime(2024, 3, 2), project: 0, staff: 0);
            Add(1, 80m, new DateTime(2024, 1, 5), book: 2);

            // Book 1's rows in date order, January first; the 80 of book 2 is left out.
            Assert.Equal(new[] { 20m, 10m, 40m, 1m }, DaCashFlow.GetList(1, Any, Any).Select(c => c.Amount));
            Assert.Equal(new[] { 10m, 40m }, DaCashFlow.GetList(1, new DateTime(2024, 2, 1), new DateTime(2024, 3, 1)).Select(c => c.Amount));
            // Only the row with a staff member counts; staff 0 does not count as one, so the 1 is
            // left out.
            Assert.Equal(20m, Assert.Single(DaCashFlow.GetStaffList(1, Any, Any)).Amount);
            // Shared rows have neither a project nor a staff member: the 10 has a project and the
            // 20 has a staff member. The 1, with both set to 0, is not taken as shared.
            Assert.Equal(40m, Assert.Single(DaCashFlow.GetListShared(1, Any, Any)).Amount);
            Assert.Equal(80m, Assert.Single(DaCashFlow.GetListShared(2, Any, Any)).Amount);
        }

        [Fact]
        public void ProjectSumsArePerProjectAndTypeWithoutEntriesOfNoProject()
        {
            Add(1, 10m, Day, project: 5);
            Add(1, 5m, Day, project: 5);
            Add(-1, 20m, Day, project: 5);
            Add(1, 40m, Day, project: -1);
            Add(1, 3m, Day.AddYears(1), project: 5);
            Add(1, 1m, Day, project: 6, book: 2);

            // Sums by project and type up to Day inclusive. Project 5's incomes give 10 + 5 = 15,
            // and its 3 a year later falls outside. The 40 with no project is dropped, and project
            // 6 is in book 2.
            var sums = DaSum.GetCashFlowList(1, Any, Day).OrderBy(s => s.Type).Select(s => (s.ProjectId, s.Type, s.Total));
            Assert.Equal(new[] { (5, -1, 20m), (5, 1, 15m) }, sums);

            DaCommon<Current>.Add(new Current { ProjectId = 5, Type = 1, Amount = 100m, Date = Day });
            DaCommon<Current>.Add(new Current { ProjectId = 5, Type = 1, Amount = 50m, Date = Day });
            DaCommon<Current>.Add(new Current { ProjectId = 6, Type = -1, Amount = 30m, Date = Day });
            DaCommon<Current>.Add(new Current { ProjectId = 7, Type = -1, Amount = 9m, Date = Day });
            var current = DaSum.GetCurrentList(new[] { 5, 6 }).OrderBy(s => s.ProjectId).Select(s => (s.ProjectId, s.Type, s.Total));
            Assert.Equal(new[] { (5, 1, 150m), (6, -1, 30m) }, current);
            Assert.Empty(DaSum.GetCurrentList(new int[0]));
        }

        [Fact]
        public void ProjectSearchOffersTheProjectsWhoseNameHoldsTheText()
        {
            var provider = new ProjectInfoProvider(new Dictionary<object, string> { { 1, "北京办公楼" }, { 2, "上海仓库" }, { 3, "北京仓库" } });
            Assert.Equal(new object[] { 1, 3 }, provider.Search("北京").Keys);
            Assert.Empty(provider.Search("广州"));
        }
    }
}
