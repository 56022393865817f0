/*
 * Checks that start-up creates the database file in the program's base directory, and that calling
 * InitDatabase again keeps the rows already stored.
 */
using System;
using System.IO;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    public class StartTests : Database
    {
        [Fact]
        public void StartCreatesTheDatabaseOnceAndAnAddedAccountBookIsListed()
        {
            Assert.True(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ElviLor.db"));
            DaCommon<AccountBook>.Add(new AccountBook { Name = "现金", Memo = "m" });

            DaCommonADO.InitDatabase();
            int total = 0;
            var list = GetList.GetListAccountBook(1, 20, ref total);

            // Exactly one book remains, so the second InitDatabase left the stored book in place
            // and added nothing.
            Assert.Equal(1, total);
            Assert.Equal("现金", Assert.Single(list).Name);
        }
    }
}
