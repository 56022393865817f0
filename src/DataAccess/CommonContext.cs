/*
 * Provides generic Entity Framework access in which one context type per entity exposes its table
 * as All. Static helpers open, use and dispose a fresh context on every call.
 */
using ElviLor.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ElviLor.DataAccess
{
    public class CommonContext<T> : DbContext where T : class, ICommon
    {
        /// <summary>
        /// Passes DBContext to DbContext, which resolves it as a connection name or string.
        /// </summary>
        public CommonContext()
            : base("DBContext")
        {
        }
        public DbSet<T> All { get; set; }
    }

    public static class DaCommon<T> where T : class, ICommon
    {
        public static List<T> GetList(int pageIndex, int pageSize, ref int total)
        {
            using (var db = new CommonContext<T>())
            {
                total = db.All.Count();
                // Page numbers start at 1, and rows are ordered by Key descending before skipping,
                // so page 1 holds the highest keys.
                return db.All.OrderByDescending(d => d.Key).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
            }
        }

        public static List<T> GetAll()
        {
            using (var db = new CommonContext<T>())
            {
                return db.All.OrderByDescending(d => d.Key).ToList();
            }
        }

        public static void Update(T entity)
        {
            using (var db = new CommonContext<T>())
            {
                // The entity comes from outside this context, so it is attached as Modified and
                // SaveChanges writes all its columns.
                db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
            }
        }

        public static void Delete(int Id)
        {
            using (var db = new CommonContext<T>())
            {
                // Removes every row with that Key; if none match, SaveChanges has nothing to
                // delete.
                var query = db.All.Where(d => d.Key == Id);
                db.All.RemoveRange(query);
                db.SaveChanges();
            }
        }

        public static void Add(T entity)
        {
            using (var db = new CommonContext<T>())
            {
                db.All.Add(entity);
                db.SaveChanges();
            }

        }
    }
}
