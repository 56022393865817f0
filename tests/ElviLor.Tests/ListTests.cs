/*
 * GetList builds each screen's page of rows into row objects, and EndEdit writes a row's edits
 * back to its table. Each test adds rows through DaCommon, reads a page, edits a row, then deletes
 * it. Rows come newest first, and total counts all rows, not just the page.
 */
using System;
using System.Linq;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    /// <summary>
    /// The account book, category, project and staff screens: add, paged list, grid edit, delete.
    /// </summary>
    public class ListTests : Database
    {
        [Fact]
        public void AccountBooksPageNewestFirstSaveEditsAndDelete()
        {
            for (int i = 1; i <= 3; i++)
            {
                DaCommon<AccountBook>.Add(new AccountBook { Name = "账本" + i });
            }
            int total = 0;
            // Page 1 of size 2 holds the two newest books, and total is 3.
            Assert.Equal(new[] { "账本3", "账本2" }, GetList.GetListAccountBook(1, 2, ref total).Select(b => b.Name));
            Assert.Equal(3, total);
            // Page 2 holds only the oldest book.
            AccountBookObj row = Assert.Single(GetList.GetListAccountBook(2, 2, ref total));
            Assert.Equal("账本1", row.Name);

            row.Name = "现金";
            row.Memo = "备注";
            // EndEdit saves the edited row, which GetAll then finds by its key.
            row.EndEdit();
            AccountBook stored = DaCommon<AccountBook>.GetAll().Single(b => b.Key == row.Key);
            Assert.Equal("现金", stored.Name);
            Assert.Equal("备注", stored.Memo);

            DaCommon<AccountBook>.Delete(row.Key);
            Assert.Equal(new[] { "账本3", "账本2" }, GetList.GetListAccountBook(1, 20, ref total).Select(b => b.Name));
            Assert.Equal(2, total);
        }

        [Fact]
        public void CategoriesShowTheirTypeNameAndSaveItBackAsItsKey()
        {
            DaCommon<KeyValue>.Add(new KeyValue { Type = 1, Value = "工资" });
            int total = 0;
            KeyValueObj row = Assert.Single(GetList.GetListKeyValue(1, 20, ref total));
            // The row shows the category's type as its name: stored 1 reads as 收入.
            Assert.Equal("收入", row.Type);

            row.Type = "支出";
            row.Value = "房租";
            row.EndEdit();
            KeyValue stored = Assert.Single(DaCommon<KeyValue>.GetAll());
            // The name 支出 is saved as its key, -1.
            Assert.Equal(-1, stored.Type);
            Assert.Equal("房租", stored.Value);

            DaCommon<KeyValue>.Delete(row.Key);
            Assert.Empty(GetList.GetListKeyValue(1, 20, ref total));
            Assert.Equal(0, total);
        }

        [Fact]
        public void ProjectsShowStatusAndDatesAndSaveEdits()
        {
            DaCommon<Project>.Add(new Project { Name = "办公楼", Status = 0, StartDate = new DateTime(2024, 3, 5), ContractSum = 100 });
            int total = 0;
            ProjectObj row = Assert.Single(GetList.GetListProject(1, 20, ref total));
            Assert.Equal("进行中", row.StatusName);
            // Dates show as yyyy-MM-dd, and an unset end date shows as an empty string.
            Assert.Equal("2024-03-05", row.StartDate);
            Assert.Equal("", row.EndDate);
            Assert.Equal(new[] { "尚未开始", "进行中", "成功结束", "失败结束" }, row.StatusNames);

            row.StatusName = "成功结束";
            row.EndDate = "2024-12-31";
            // Clearing the start date text does not clear the stored date, as the check below
            // shows.
            row.StartDate = "";
            row.Sum = 90;
            row.EndEdit();
            Project stored = Assert.Single(DaCommon<Project>.GetAll());
            Assert.Equal(1, stored.Status);
            Assert.Equal(new DateTime(2024, 3, 5), stored.StartDate);
            Assert.Equal(new DateTime(2024, 12, 31), stored.EndDate);
            // ContractSum was not edited and stays 100, while Sum takes the new 90.
            Assert.Equal(100, stored.ContractSum);
            Assert.Equal(90, stored.Sum);

            DaCommon<Project>.Delete(row.Key);
            Assert.Empty(DaCommon<Project>.GetAll());
        }

        [Fact]
        public void StaffAreListedEditedAndDeleted()
        {
            DaCommon<Staff>.Add(new Staff { Name = "张三" });
            int total = 0;
            StaffObj row = Assert.Single(GetList.GetListStaff(1, 20, ref total));
            Assert.Equal(1, total);

            row.Name = "李四";
            row.Memo = "会计";
            row.EndEdit();
            Staff stored = Assert.Single(DaCommon<Staff>.GetAll());
            Assert.Equal("李四", stored.Name);
            Assert.Equal("会计", stored.Memo);

            // Deleting a key that no row has neither throws nor removes anything.
            DaCommon<Staff>.Delete(row.Key + 1);
            Assert.Single(DaCommon<Staff>.GetAll());
            DaCommon<Staff>.Delete(row.Key);
            // Once the last row is deleted, the page is empty and total is 0.
            Assert.Empty(GetList.GetListStaff(1, 20, ref total));
            Assert.Equal(0, total);
        }
    }
}
