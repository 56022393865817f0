/*
 * Queries cash flow rows through CommonContext<CashFlow>, each method opening its own context,
 * applying optional filters to the IQueryable and materialising the result before the context is
 * disposed. A filter is skipped at its neutral value: an id of zero or below, a type of 0, or
 * DateTime.MinValue for a date bound. GetTotal sums the matching amounts, the paged GetList
 * returns them newest first, and the other methods return date-ordered or staff-only sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElviLor.DataAccess.Entity;

namespace ElviLor.DataAccess
{
    public static class DaCashFlow
    {
        /// <summary>
        /// 现金流总额
        /// </summary>
        public static decimal GetTotal(int accountBookId, int type, int category, DateTime startDate, DateTime endDate, int projectId, int staffId)
        {
            using (CommonContext<CashFlow> context = new CommonContext<CashFlow>())
            {
                IQueryable<CashFlow> data = context.All;

                // An id of 0 or less means all account books; the same rule holds for category,
                // project and staff below.
                if (accountBookId > 0)
                {
                    data = data.Where(r => r.AccountBookId == accountBookId);
                }
                // Compared with != 0 rather than > 0 because a negative type, such as -1, is a
                // valid filter here.
                if (type != 0)
                {
                    data = data.Where(r => r.Type == type);
                }
                if (category > 0)
                {
                    data = data.Where(r => r.Category == category);
                }
                // Both bounds are inclusive; if stored dates carry a time of day, an endDate at
                // midnight excludes rows later on that day.
                if (startDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date >= startDate);
                }
                if(endDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date <= endDate);
                }
                if(projectId > 0)
                {
                    data = data.Where(r => r.ProjectId == projectId);
                }
                if (staffId > 0)
                {
                    data = data.Where(r => r.StaffId == staffId);
                }
                // Rows are loaded into memory and summed there, so an empty match gives 0 rather
                // than a null from a database SUM.
                List<CashFlow> list = data.ToList();
                return list.Sum(r => r.Amount);
            }
        }
        /// <summary>
        /// 现金流包含子项目、成员列表
        /// </summary>
        public static List<CashFlow> GetList(int pageIndex, int pageSize, int accountBookId, int type, int category, DateTime startDate, DateTime endDate, int projectId, int staffId, ref int total)
        {
            using (CommonContext<CashFlow> context = new CommonContext<CashFlow>())
            {
                IQueryable<CashFlow> data = context.All;

                if (accountBookId > 0)
                {
                    data = data.Where(r => r.AccountBookId == accountBookId);
                }
                if (type != 0)
                {
                    data = data.Where(r => r.Type == type);
                }
                if (category > 0)
                {
                    data = data.Where(r => r.Category == category);
                }
                if (startDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date >= startDate);
                }
                if (endDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date <= endDate);
                }
                if (projectId > 0)
                {
                    data = data.Where(r => r.ProjectId == projectId);
                }
                if (staffId > 0)
                {
                    data = data.Where(r => r.StaffId == staffId);
                }

                // Counted after filtering but before paging, so the caller gets the full number of
                // matches for working out the page count.
                total = data.Count();
                // pageIndex starts at 1: with pageSize 20, page 3 skips 40 rows and takes the next
                // 20, newest dates first.
                data = data.OrderByDescending(r => r.Date).Skip(pageSize * (pageIndex - 1)).Take(pageSize);
                return data.ToList();
            }
        }
        public static List<CashFlow> GetStaffList(int accountBookId, DateTime startDate, DateTime endDate)
        {
            using (CommonContext<CashFlow> context = new CommonContext<CashFlow>())
            {
                IQueryable<CashFlow> data = context.All;

                // Only rows linked to a staff member, that is with a StaffId above 0, are kept;
                // the result is returned without ordering.
                data = data.Where(r => r.StaffId > 0);

                if (accountBookId > 0)
                {
                    data = data.Where(r => r.AccountBookId == accountBookId);
                }
                if (startDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date >= startDate);
                }
                if (endDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date <= endDate);
                }               
                return data.ToList();
            }
        }
        /// <summary>
        /// Returns every matching row in ascending date order, with no type, category, project or
        /// staff filter.
        /// </summary>
        public static List<CashFlow> GetList(int accountBookId, DateTime startDate, DateTime endDate)
        {
            using (CommonContext<CashFlow> context = new CommonContext<CashFlow>())
            {
                IQueryable<CashFlow> data = context.All;

                if (accountBookId > 0)
                {
                    data = data.Where(r => r.AccountBookId == accountBookId);
                }

                if (startDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date >= startDate);
                }
                if (endDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date <= endDate);
                }
                return data.OrderBy(r=>r.Date).ToList();
            }
        }
        /// <summary>
        ///     剔除员工和项目
        /// </summary>
        public static List<CashFlow> GetListShared(int accountBookId, DateTime startDate, DateTime endDate)
        {
            using (CommonContext<CashFlow> context = new CommonContext<CashFlow>())
            {
                IQueryable<CashFlow> data = context.All;

                // Keeps only rows with neither a project nor a staff member, both ids being
                // negative; a row with 0 in either column is also dropped.
                data = data.Where(r => r.ProjectId < 0 && r.StaffId < 0);

                if (accountBookId > 0)
                {
                    data = data.Where(r => r.AccountBookId == accountBookId);
                }

                if (startDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date >= startDate);
                }
                if (endDate != DateTime.MinValue)
                {
                    data = data.Where(r => r.Date <= endDate);
                }
                return data.OrderBy(r => r.Date).ToList();
            }
        }
    }
}
