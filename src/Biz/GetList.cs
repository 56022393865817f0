/*
 * Turns one page of stored rows into business objects for four record kinds: key-value types,
 * account books, staff and projects. Each method asks DaCommon<T>.GetList for a page, which also
 * writes the full row count of that table into total. It then wraps every entity in the matching
 * Obj type, in the order received. The four methods share no state and differ only in the entity
 * and wrapper types.
 */
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using System.Collections.Generic;

namespace ElviLor.Biz
{
    /// <summary>
    /// 列出集合
    /// </summary>
    public static class GetList
    {
        /// <summary>
        /// 获取扩展类型集合
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static List<KeyValueObj> GetListKeyValue(int pageIndex, int pageSize, ref int total)
        {
            // Created first so the caller receives an empty list, not null, when the page holds no
            // rows.
            var list = new List<KeyValueObj>();
            // pageIndex counts from 1: with pageIndex 2 and pageSize 10 the query skips 10 rows
            // and takes the next 10, highest Key first, while total gets the table's full count
            // rather than the page size.
            var entityList = DaCommon<KeyValue>.GetList(pageIndex, pageSize, ref total);
            if (entityList != null && entityList.Count > 0)
            {
                foreach (var entity in entityList)
                {
                    // Each wrapper is built from one entity, and the list keeps the descending Key
                    // order of the query.
                    list.Add(new KeyValueObj(entity));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取帐簿集合
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static List<AccountBookObj> GetListAccountBook(int pageIndex, int pageSize, ref int total)
        {
            var list = new List<AccountBookObj>();
            var entityList = DaCommon<AccountBook>.GetList(pageIndex, pageSize, ref total);
            if (entityList != null && entityList.Count > 0)
            {
                foreach (var entity in entityList)
                {
                    list.Add(new AccountBookObj(entity));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取员工集合
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static List<StaffObj> GetListStaff(int pageIndex, int pageSize, ref int total)
        {
            var list = new List<StaffObj>();
            var entityList = DaCommon<Staff>.GetList(pageIndex, pageSize, ref total);
            if (entityList != null && entityList.Count > 0)
            {
                foreach (var entity in entityList)
                {
                    list.Add(new StaffObj(entity));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取项目集合
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static List<ProjectObj> GetListProject(int pageIndex, int pageSize, ref int total)
        {
            var list = new List<ProjectObj>();
            // Same paging and counting as the other methods; total reflects all projects
            // regardless of their status.
            var entityList = DaCommon<Project>.GetList(pageIndex, pageSize, ref total);
            if (entityList != null && entityList.Count > 0)
            {
                foreach (var entity in entityList)
                {
                    list.Add(new ProjectObj(entity));
                }
            }
            return list;
        }
    }
}
