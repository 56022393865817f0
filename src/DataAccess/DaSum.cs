/*
 * Totals amounts per project and type from two tables. GetCashFlowList narrows CashFlow rows to
 * one account book and optional date bounds, groups them by ProjectId and Type, and sums Amount.
 * GetCurrentList does the same grouping over Current rows whose ProjectId is in the given array.
 * Each method opens its own context and reads every result inside the using block, so the list is
 * filled before the context is disposed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ElviLor.DataAccess.Entity;

namespace ElviLor.DataAccess
{
    /// <summary>
    /// Summaryデータアクセスレイヤ
    /// </summary>
    public static class DaSum
    {
          /// <summary>
        /// 収支一覧を取得する
        /// </summary>
        public static List<ProjectSum> GetCashFlowList(
            int accountBookId, DateTime startDate, DateTime endDate)
        {
            List<ProjectSum> returnList = new List<ProjectSum>();

            using (var context = new CommonContext<CashFlow>())
            {

                var myQuery = context.All.AsQueryable();

                // 家計簿
                myQuery = myQuery.Where(r => r.AccountBookId == accountBookId);

                // 期間
                if (startDate != DateTime.MinValue)
                {
                    // DateTime.MinValue means "no bound". Both bounds are inclusive.
                    myQuery = myQuery.Where(r => r.Date >= startDate);
                }
                if (endDate != DateTime.MinValue)
                {
                    myQuery = myQuery.Where(r => r.Date <= endDate);
                }

                // Grouping on both keys gives one entry per project and type. For example, project
                // 3 with types 1 and 2 yields two ProjectSum items.
                var query = from r in myQuery
                            group r by new { r.ProjectId, r.Type } into group1
                            select new
                            {
                                projectId = group1.Key.ProjectId,
                                type = group1.Key.Type,
                                sum = group1.Sum(g => g.Amount)
                            };

                // Enumerating here runs the query, which must happen before the context is
                // disposed.
                foreach (var item in query)
                {
                    // Entries without a project (ProjectId -1, or 0) are dropped here, after the
                    // database has already totalled them.
                    if (item.projectId <= 0)
                    {
                        continue;
                    }

                    returnList.Add(new ProjectSum
                    {
                        ProjectId = item.projectId,
                        Type = item.type,
                        Total = item.sum
                    });
                }
            }
            // Returns an empty list, not null, when nothing matches.
            return returnList;
        }

        public static List<ProjectSum> GetCurrentList(int[] projectIds)
        {
            List<ProjectSum> returnList = new List<ProjectSum>();

            using (var context = new CommonContext<Current>())
            {

                // An empty projectIds array matches no rows and gives an empty list.
                var myQuery = context.All.Where(p => projectIds.Contains(p.ProjectId));

                var query = from r in myQuery
                            group r by new { r.ProjectId, r.Type } into group1
                            select new
                            {
                                projectId = group1.Key.ProjectId,
                                type = group1.Key.Type,
                                sum = group1.Sum(g => g.Amount)
                            };

                foreach (var item in query)
                {
                    // No ProjectId filter is applied here, since the ids come from the caller.
                    returnList.Add(new ProjectSum
                    {
                        ProjectId = item.projectId,
                        Type = item.type,
                        Total = item.sum
                    });
                }
            }
            return returnList;
        }

    }



}
