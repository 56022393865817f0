/*
 * Sums cash flow records per staff member for one account book and date range, shows the totals a
 * page at a time and can export them to CSV. bindData reads and checks the filters, fetches the
 * records, and adds each amount to the income or outcome of its staff id. The totals are sorted by
 * staff id, then SumList, ExportList, the pager count and the totals label are refreshed before
 * showPage runs. Page changes only re-slice SumList; only the search button and the constructor
 * run a new query.
 */
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using ElviLor.Model;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace ElviLor.SubControls
{
    /// <summary>
    /// UCSearch_ByStaff.xaml 的交互逻辑
    /// </summary>
    public partial class UCSearch_ByStaff : UserControl
    {
        /// <summary>
        /// Rows per grid page used by showPage.
        /// </summary>
        const int PageSize = 20;

        /// <summary>
        /// One-based current page, reset to 1 by the search button.
        /// </summary>
        int page_index = 1;            

        KVAccountBook kvAccount = new KVAccountBook();
        KVStaff kvStaff = new KVStaff();

        /// <summary>
        /// Staff totals from the last successful bindData, sorted by staff id.
        /// </summary>
        List<StafftSum> SumList = new List<StafftSum>();

        /// <summary>
        /// Holds the same StafftSum objects as SumList, so an export writes all staff, not just the
        /// visible page.
        /// </summary>
        List<IExporSource> ExportList = new List<IExporSource>();

        public UCSearch_ByStaff()
        {
            InitializeComponent();
            //账簿过滤
            List<string> accounts = kvAccount.GetAllValue();
            cb_accountbook.ItemsSource = accounts;
            if (accounts != null && accounts.Count > 0)
            {
                cb_accountbook.SelectedIndex = 0;
            }

            // First query runs with empty date boxes, so both bounds are DateTime.MinValue.
            this.bindData();

            this.DataContext = this;
        }


        private void bindData()
        {
            DateTime StartDate = DateTime.MinValue;


            if (!string.IsNullOrEmpty(dp_date_start.Text.Trim()))
            {
                // Parsed with the current culture.
                if (!DateTime.TryParse(dp_date_start.Text.Trim(), out StartDate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            DateTime EndDate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date_end.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_end.Text.Trim(), out EndDate))
                {
                    MessageBox.Show("日期格式不正确！");
                    // Returning here leaves the previous results on screen and in the export list.
                    return;
                }
            }

            // -1 is passed when no account book is selected.
            int accountbookid = -1;
            if (!string.IsNullOrEmpty(cb_accountbook.SelectedValue as string))
            {
                accountbookid = kvAccount.GetKey(cb_accountbook.SelectedValue as string);
            }
            List<CashFlow> list = DaCashFlow.GetStaffList(accountbookid, StartDate, EndDate);

            Dictionary<int, StafftSum> dic = new Dictionary<int, StafftSum>();

            if (list != null && list.Count > 0)
            {
                foreach (CashFlow d in list)
                {
                    if (dic.ContainsKey(d.StaffId))
                    {
                        StafftSum oldSum = dic[d.StaffId];
                        // Any type other than In is counted as outcome.
                        if (d.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            // Amounts accumulate, so outcome rows of 200 and 80 for one staff id
                            // give 280.
                            oldSum.Income += d.Amount;
                        }
                        else
                        {
                            oldSum.Outcome += d.Amount;
                        }
                    }
                    else
                    {
                        if (d.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            // The staff name is looked up once, on the first row for that id.
                            dic.Add(d.StaffId, new StafftSum { StaffId = d.StaffId, Staff = kvStaff.GetValue(d.StaffId), Income = d.Amount });
                        }
                        else
                        {
                            dic.Add(d.StaffId, new StafftSum { StaffId = d.StaffId, Staff = kvStaff.GetValue(d.StaffId), Outcome = d.Amount });
                        }
                    }
                }
            }


            this.SumList.Clear();


            SumList = dic.Values.ToList();

            // Sorting by staff id fixes the row order across pages regardless of dictionary
            // enumeration order.
            SumList = SumList.OrderBy(r => r.StaffId).ToList();
            // The pager counts staff; 41 staff at 20 per page give three pages.
            dp.TotalCount = dic.Count();


            ExportList.Clear();
            foreach (StafftSum d in SumList)
            {
                ExportList.Add(d);
            }


            decimal income = SumList.Sum(d => d.Income);

            decimal outcome = SumList.Sum(d => d.Outcome);
            // Totals cover all staff in SumList, not only the current page.
            lb_sm.Text = "收入:" + income + ",支出:" + outcome;

            this.showPage();
        }

        private void btn_search_Click(object sender, RoutedEventArgs e)
        {
            this.page_index = 1;
            dp.CurrentPageIndex = 1;
            this.bindData();
        }

        private void btn_export_Click(object sender, RoutedEventArgs e)
        {
            if (ExportList == null || ExportList.Count <= 0)
            {
                MessageBox.Show("没有数据可导出。");
                return;
            }

            SaveFileDialog selectFileName = new SaveFileDialog();
            selectFileName.Title = "请选择文件位置";

            selectFileName.Filter = "CSV(*.CSV)|*.CSV";
            selectFileName.InitialDirectory = @"d:\";
            selectFileName.FileName = string.Format("按人员统计{0}.csv", DateTime.Now.ToString("yyyyMMdd"));

            if (selectFileName.ShowDialog() == true)
            {
                // Writes the whole ExportList to the chosen file; a cancelled dialog skips this.
                ExportToFilecs.Export(selectFileName.FileName, ExportList);
            }
        }
        private void dp_PageChanged(object sender, BrivaRix.StockTool.ComonControl.PageChangedEventArgs e)
        {
            this.page_index = e.CurrentPageIndex;
            // Only re-slices SumList; no new query is made.
            this.showPage();
        }

        void showPage()
        {
            if (SumList.Count > 0)
            {
                // page_index is 1-based, so page 1 skips nothing.
                dg.ItemsSource = SumList.Skip(PageSize * (page_index - 1)).Take(PageSize);
            }
            else
            {
                // Clearing the source empties the grid when the query found no staff.
                dg.ItemsSource = null;
            }
        }

    }
}
