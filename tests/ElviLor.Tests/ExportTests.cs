/*
 * Exports report rows to a new temporary CSV file for each test and reads the file back line by
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElviLor.Model;
using Xunit;

namespace ElviLor.Tests
{
    public class ExportTests
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

        private string[] Export(params IExporSource[] rows)
        {
            ExportToFilecs.Export(_file, rows.ToList());
            return File.ReadAllLines(_file, Encoding.UTF8);
        }

        [Fact]
        public void MonthRowsAreWrittenUnderTheFirstRowsHeaderInUtf8()
        {
            string[] lines = Export(new MonthSum { Month = "2024年1月", Income = 10m, Outcome = 2m }, new MonthSum { Month = "2024年2月", Outcome = 5m });

            // The header comes from the first row; an unset amount is written as 0, and whole
            // amounts have no decimals.
            Assert.Equal(new[] { "月份,收入,支出", "2024年1月,10,2", "2024年2月,0,5" }, lines);
            // The file opens with the UTF-8 byte order mark, which ReadAllLines strips from the
            // first line.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, File.ReadAllBytes(_file).Take(3));
        }

        [Fact]
        public void StaffAndProjectRowsKeepTheirColumnOrder()
        {
            // The id fields are not written; only the names and amounts are.
            Assert.Equal(new[] { "人员,收入,支出", "张三,1,2" }, Export(new StafftSum { StaffId = 9, Staff = "张三", Income = 1m, Outcome = 2m }));
            Assert.Equal(new[] { "项目,应收,应付,实收,实付", "办公楼,1,2,3,4" },
                Export(new ProjectSum { ProjectId = 9, Project = "办公楼", Receivable = 1m, Payable = 2m, Income = 3m, Outcome = 4m }));
        }

        [Fact]
        public void AnEmptyListCreatesNoFile()
        {
            // Neither an empty list nor null creates a file or throws.
            ExportToFilecs.Export(_file, new List<IExporSource>());
            ExportToFilecs.Export(_file, null);

            Assert.False(File.Exists(_file));
        }
    }
}
