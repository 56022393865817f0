/*
 * Direct SQLite access through ADO.NET, used alongside the Entity Framework helpers for database
 * setup, single inserts, batch inserts and a summed total. InitDatabase must run first because the
 * insert methods look up the System.Data.SQLite factory it registers. Every insert method builds
 * its own connection string from the application base directory plus the configured file name.
 * Each then opens a connection for that call only and binds values as parameters. DaCurrent
 * instead reads through CommonContext to total amounts by type.
 */
using ElviLor.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Configuration;

namespace ElviLor.DataAccess
{
    public static class DaCommonADO
    {
        /// <summary>
        /// Read once when the class is first used; the value is treated as a file name relative to
        /// the application base directory, not as a full connection string.
        /// </summary>
        private static string ConnectString = ConfigurationManager.ConnectionStrings["DBConnectString"].ToString();

        /// <summary>
        /// Registers the SQLite provider factories, which .NET does not read from configuration,
        /// and creates the database file from the shipped schema ElviLor.sql when it is missing.
        /// The program calls this at startup, before any other data access.
        /// </summary>
        public static void InitDatabase()
        {
            DbProviderFactories.RegisterFactory("System.Data.SQLite", SQLiteFactory.Instance);
            DbProviderFactories.RegisterFactory("System.Data.SQLite.EF6", System.Data.SQLite.EF6.SQLiteProviderFactory.Instance);
            string dbPath = AppDomain.CurrentDomain.BaseDirectory;
            // An existing database file is left untouched, so the schema script runs only when no
            // file is found.
            if (System.IO.File.Exists(dbPath + ConnectString))
            {
                return;
            }
            using (SQLiteConnection conn = new SQLiteConnection("DataSource = " + dbPath + ConnectString + ";Version = 3"))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    // The whole schema file is sent as a single command text.
                    command.CommandText = System.IO.File.ReadAllText(dbPath + "ElviLor.sql");
                    command.ExecuteNonQuery();
                }
            }
        }

        public static void InsertStaff(int key,string name)
        {
            // Requires the factory registered by InitDatabase; without it GetFactory throws.
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SQLite");
            using (DbConnection conn = factory.CreateConnection())
            {
                string dbPath = AppDomain.CurrentDomain.BaseDirectory;
                conn.ConnectionString = "DataSource = " + dbPath + ConnectString + ";Version = 3";

                using (SQLiteCommand command = (SQLiteCommand)conn.CreateCommand())
                {
                    // Memo is always stored as an empty string for staff inserted here, and Key is
                    // supplied by the caller.
                    command.CommandText = @"INSERT INTO Staffs(Key,Name,Memo) VALUES 
                       (@key,@name, '')";
                    conn.Open();
                    command.Parameters.AddWithValue("@key", key);
                    command.Parameters.AddWithValue("@name", name);
                    command.ExecuteNonQuery();
                }
            }
        }

        public static void InsertCashFlow(CashFlow entity)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SQLite");
            using (DbConnection conn = factory.CreateConnection())
            {
                string dbPath = AppDomain.CurrentDomain.BaseDirectory;
                conn.ConnectionString = "DataSource = " + dbPath + ConnectString + ";Version = 3";

                using (SQLiteCommand command = (SQLiteCommand)conn.CreateCommand())
                {
                    command.CommandText = @"INSERT INTO CashFlows(Type,Category,Amount,Date,ProjectId,StaffId,AccountBookId,Memo) VALUES 
                       (@Type,@Category,@Amount,@Date,@ProjectId,@StaffId,@AccountBookId,@Memo)";
                    conn.Open();
                    // Values are bound as parameters rather than concatenated, so quotes in memo
                    // or other text need no escaping.
                    command.Parameters.AddWithValue("@Type", entity.Type);
                    command.Parameters.AddWithValue("@Category", entity.Category);
                    command.Parameters.AddWithValue("@Amount", entity.Amount);
                    command.Parameters.AddWithValue("@Date", entity.Date);
                    command.Parameters.AddWithValue("@ProjectId", entity.ProjectId);
                    command.Parameters.AddWithValue("@StaffId", entity.StaffId);
                    command.Parameters.AddWithValue("@AccountBookId", entity.AccountBookId);
                    command.Parameters.AddWithValue("@Memo", entity.Memo);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 批量插入现金流
        /// </summary>
        /// <param name="list"></param>
        public static void InsertBatch(List<CashFlow> list)
        {
            // A null or empty list returns before any connection is opened.
            if (list == null || list.Count == 0)
            {
                return;
            }
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SQLite");
            using (DbConnection conn = factory.CreateConnection())
            {
                string dbPath = AppDomain.CurrentDomain.BaseDirectory;
                conn.ConnectionString = "DataSource = " + dbPath + ConnectString + ";Version = 3";

                using (SQLiteCommand command = (SQLiteCommand)conn.CreateCommand())
                {
                    command.CommandText = @"INSERT INTO CashFlows(Type, Category, Amount, Date, ProjectId, StaffId,AccountBookId,Memo) VALUES 
                       (@Type, @Category, @Amount, @Date, @ProjectId, @StaffId,@AccountBookId,@Memo)";

                    conn.Open();
                    // All rows go in under one transaction and are written together on Commit; an
                    // exception inside the loop skips Commit and leaves none of them committed.
                    DbTransaction transaction = conn.BeginTransaction();
                    foreach (var entity in list)
                    {
                        //每次添加数据前，必须把未加入到数据库的数据先清空，否则会产生脏数据
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@Type", entity.Type);
                        command.Parameters.AddWithValue("@Category", entity.Category);
                        command.Parameters.AddWithValue("@Amount", entity.Amount);
                        command.Parameters.AddWithValue("@Date", entity.Date);
                        command.Parameters.AddWithValue("@ProjectId", entity.ProjectId);
                        command.Parameters.AddWithValue("@StaffId", entity.StaffId);
                        command.Parameters.AddWithValue("@AccountBookId", entity.AccountBookId);
                        command.Parameters.AddWithValue("@Memo", entity.Memo);
                        // Each row is executed inside the open transaction before the next
                        // entity's values are bound.
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }


    }

    /// <summary>
    /// Reads through the Entity Framework context, unlike the ADO.NET methods above.
    /// </summary>
    public static class DaCurrent
    {
        /// <summary>
        /// Sums Amount over Current rows of the given type using two queries: a count, then the
        /// sum.
        /// </summary>
        public static decimal GetTotal(int type)
        {
            using (var db = new CommonContext<Current>())
            {
                // The count check makes a type with no rows return 0, because summing an empty set
                // through LINQ to Entities yields a database null that cannot convert to decimal.
                if (db.All.Where(d => d.Type == type).Count() > 0)
                {
                    return db.All.Where(d => d.Type == type).Sum(d => d.Amount);
                }
                else
                {
                    return 0;
                }
            }
        }
    }


}
