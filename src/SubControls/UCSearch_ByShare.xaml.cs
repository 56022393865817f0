/*
 * Sums shared cash flow records by calendar month for one account book and date range, shows the
 * months a page at a time and can export them to CSV. bindData reads and checks the filters,
 * fetches the shared records, and adds each amount to the income or outcome of its month. It then
 * replaces SumList and ExportList, sets the pager count and the totals label, and calls showPage.
 * Page changes only re-slice SumList; only the search button and the constructor run a new query.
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
    /// UCSearch_ByShare.xaml 的交互逻辑
    /// </summary>
    public partial class UCSearch_ByShare : UserControl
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
    
        /// <summary>
        /// Month totals from the last successful bindData.
        /// </summary>
        List<MonthSum> SumList = new List<MonthSum>();
        /// <summary>
        /// Holds the same MonthSum objects as SumList, so an export writes all months, not just the
        /// visible page.
        /// </summary>
        List<IExporSource> ExportList = new List<IExporSource>();


        public UCSearch_ByShare()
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
            List<CashFlow> list = DaCashFlow.GetListShared(accountbookid, StartDate, EndDate);

            Dictionary<string, MonthSum> dic = new Dictionary<string, MonthSum>();

            if (list != null && list.Count > 0)
            {
                foreach (CashFlow d in list)
                {
                    // The key has no zero padding, so month 3 ends in "3月" and month 10 in "10月";
                    // it also becomes the Month column value.
                    string key = d.Date.Year + "年" + d.Date.Month + "月";
                    if (dic.ContainsKey(key))
                    {
                        MonthSum oldSum = dic[key];
                        // Any type other than In is counted as outcome.
                        if (d.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            // Amounts accumulate, so income rows of 100 and 50 in one month give
                            // 150.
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
                            dic.Add(key, new MonthSum { Month = key, Income = d.Amount });
                        }
                        else
                        {
                            dic.Add(key, new MonthSum { Month = key, Outcome = d.Amount });
                        }
                    }
                }
            }
            this.SumList.Clear();

            SumList = dic.Values.ToList();

            // The pager counts months; 25 months at 20 per page give two pages.
            dp.TotalCount = dic.Count();


            ExportList.Clear();
            foreach (MonthSum d in SumList)
            {
                ExportList.Add(d);
            }


            decimal income = SumList.Sum(d => d.Income);

            decimal outcome = SumList.Sum(d => d.Outcome);
            // Totals cover all months in SumList, not only the current page.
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
            selectFileName.FileName = string.Format("按分摊{0}.csv", DateTime.Now.ToString("yyyyMMdd"));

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
                // Clearing the source empties the grid when the query found no months.
                dg.ItemsSource = null;
            }
        }
    }
}
