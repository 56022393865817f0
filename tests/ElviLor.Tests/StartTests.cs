using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    public class StartTests : Database
    {
        [Fact]
        public void StartCreatesTheDatabaseAndAnAddedAccountBookIsListed()
        {
            DaCommon<AccountBook>.Add(new AccountBook { Name = "现金", Memo = "m" });

            int total = 0;
            var list = GetList.GetListAccountBook(1, 20, ref total);

            Assert.Equal(1, total);
            Assert.Equal("现金", Assert.Single(list).Name);
        }
    }
}
