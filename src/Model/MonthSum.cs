/*
 * Defines the row types for export, each giving a fixed Chinese header and a comma-joined row:
 * totals per month, per staff member and per project.
 */
namespace ElviLor.Model
{
    public class MonthSum : IExporSource
    {
        public string Month { get; set; }
        public decimal Income { get; set; }
        public decimal Outcome { get; set; }

        public string GetHeader()
        {
            return "月份,收入,支出";
        }

        public string GetRow()
        {
            return Month + "," + Income + "," + Outcome;
        }
    }

    /// <summary>
    /// StaffId is not written to the row; only the name and the two totals appear.
    /// </summary>
    public class StafftSum : IExporSource
    {
        public int StaffId { get; set; }
        public string Staff { get; set; }
        public decimal Income { get; set; }
        public decimal Outcome { get; set; }

        public string GetHeader()
        {
            return "人员,收入,支出";
        }

        public string GetRow()
        {
            return Staff + "," + Income + "," + Outcome;
        }
    }

    /// <summary>
    /// Separate from ElviLor.DataAccess.Entity.ProjectSum, which holds one total per project and
    /// type; this one holds the four totals of a project for export.
    /// </summary>
    public class ProjectSum : IExporSource
    {
        public int ProjectId { get; set; }
        public string Project { get; set; }
        public decimal Receivable { get; set; }
        public decimal Payable { get; set; }
        public decimal Income { get; set; }
        public decimal Outcome { get; set; }

        public string GetHeader()
        {
            return "项目,应收,应付,实收,实付";
        }

        public string GetRow()
        {
            return Project + "," + Receivable + "," + Payable + "," + Income + "," + Outcome;
        }
    }
}
