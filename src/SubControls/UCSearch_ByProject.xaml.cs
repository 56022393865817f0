/*
 * Builds a per-project summary of income, outcome, receivables and payables for one account book
 * and date range, shows it one page at a time in a grid, and can export it to CSV. bindData reads
 * the filters, fetches cash flow totals, merges them into one ProjectSum per project, then adds
 * current-account totals for those same projects. It refreshes SumList, ExportList, the pager
 * count and the summary label together, then calls showPage. showPage and the pager handler only
 * re-slice SumList by page_index and do not query again.
 */
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.Model;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ElviLor.SubControls
{
    /// <summary>
    /// UCSearch_ByProject.xaml 的交互逻辑
    /// </summary>
    public partial class UCSearch_ByProject : UserControl
    {
        /// <summary>
        /// Rows per grid page; showPage multiplies it by the one-based page index to find where a
        /// page starts.
        /// </summary>
        const int PageSize = 20;

        /// <summary>
        /// One-based current page; a new search resets it to 1 and the pager sets it on page
        /// change.
        /// </summary>
        int page_index = 1;            

        KVAccountBook kvAccount = new KVAccountBook();
        KVProject kvProject = new KVProject();


      
        /// <summary>
        /// Project totals from the last successful bindData; each query replaces the list rather
        /// than adding to it.
        /// </summary>
        List<ProjectSum> SumList = new List<ProjectSum>();

        /// <summary>
        /// Holds the same ProjectSum objects as SumList, so an export writes every row of the last
        /// query, not just the visible page.
        /// </summary>
        List<IExporSource> ExportList = new List<IExporSource>();
        public UCSearch_ByProject()
        {
            InitializeComponent();
            //账簿过滤
            List<string> accounts = kvAccount.GetAllValue();
            cb_accountbook_search.ItemsSource = accounts;
            if (accounts != null && accounts.Count > 0)
            {
                cb_accountbook_search.SelectedIndex = 0;
            }

            // Runs the first query while the date boxes are still empty, so both bounds are
            // DateTime.MinValue.
            this.bindData();

            this.DataContext = this;
        }

        private void bindData()
        {
            // An empty date box leaves DateTime.MinValue here, and that value goes to the data
            // layer unchanged.
            DateTime StartDate = DateTime.MinValue;


            if (!string.IsNullOrEmpty(dp_date_start_search.Text.Trim()))
            {
                // Parsed with the current culture.
                if (!DateTime.TryParse(dp_date_start_search.Text.Trim(), out StartDate))
                {
                    // On a bad date the method returns before querying, so the grid, totals, pager
                    // and export list keep the previous results.
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            DateTime EndDate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date_end_search.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_end_search.Text.Trim(), out EndDate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            // -1 is passed when no account book is selected; otherwise the selected name is mapped
            // back to its key.
            int accountbookid = -1;
            if (!string.IsNullOrEmpty(cb_accountbook_search.SelectedValue as string))
            {
                accountbookid = kvAccount.GetKey(cb_accountbook_search.SelectedValue as string);
            }

            List<DataAccess.Entity.ProjectSum> cashFlowSums = DaSum.GetCashFlowList(accountbookid, StartDate, EndDate);

            Dictionary<int, ProjectSum> dic = new Dictionary<int, ProjectSum>();

            if (cashFlowSums != null && cashFlowSums.Count > 0)
            {
                List<int> lstProject = new List<int>();
                foreach (DataAccess.Entity.ProjectSum d in cashFlowSums)
                {
                    // Ids are added once per row, so a project with both income and outcome rows
                    // appears twice in the array.
                    lstProject.Add(d.ProjectId);
                    // The first row for a project creates its entry and later rows fill in the
                    // other column; values are assigned, not added, so a second row with the same
                    // project and type replaces the earlier total.
                    if (dic.ContainsKey(d.ProjectId))
                    {
                        ProjectSum oldSum = dic[d.ProjectId];
                        if (d.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            oldSum.Income = d.Total;
                        }
                        else
                        {
                            oldSum.Outcome = d.Total;
                        }
                    }
                    else
                    {
                        if (d.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            dic.Add(d.ProjectId, new ProjectSum { ProjectId = d.ProjectId, Project = kvProject.GetValue(d.ProjectId), Income = d.Total });
                        }
                        else
                        {
                            dic.Add(d.ProjectId, new ProjectSum { ProjectId = d.ProjectId, Project = kvProject.GetValue(d.ProjectId), Outcome = d.Total });
                        }
                    }
                }


                // Receivables and payables are fetched only for projects that had cash flow rows,
                // so a project with only current-account rows gets no entry.
                List<DataAccess.Entity.ProjectSum> currentSums = DaSum.GetCurrentList(lstProject.ToArray());
                if (currentSums != null && currentSums.Count > 0)
                {
                    foreach (DataAccess.Entity.ProjectSum d in currentSums)
                    {
                        // Current-account rows whose project has no entry in the dictionary are
                        // skipped.
                        if (dic.ContainsKey(d.ProjectId))
                        {
                            ProjectSum oldSum = dic[d.ProjectId];
                            if (d.Type == (int)KVCurrentType.emCurrentType.In)
                            {
                                oldSum.Receivable = d.Total;
                            }
                            else
                            {
                                oldSum.Payable = d.Total;
                            }
                        }
                    }
                }
            }

            this.SumList.Clear();

            SumList = dic.Values.ToList();

            // The pager counts projects; with 45 projects and 20 per page it shows three pages.
            dp.TotalCount = dic.Count();


            ExportList.Clear();
            foreach (ProjectSum d in SumList)
            {
                ExportList.Add(d);
            }


            // These totals cover every project in SumList, not just the page on screen.
            decimal income = SumList.Sum(d => d.Income);

            decimal outcome = SumList.Sum(d => d.Outcome);

            decimal receivable = SumList.Sum(d => d.Receivable);

            decimal payable = SumList.Sum(d => d.Payable);

            lb_sm.Text = "应收:" + receivable + ",应付:" + payable + ",实收:" + income + ",实付:" + outcome;

            this.showPage();
        }



        void showPage()
        {
            if (SumList.Count > 0)
            {
                // Example: page 3 skips 40 rows and takes 20, items 41 to 60; the last page may
                // take fewer.
                dg.ItemsSource = SumList.Skip(PageSize * (page_index - 1)).Take(PageSize);
            }
            else
            {
                dg.ItemsSource = null;
            }
        }

        private void btn_search_Click(object sender, RoutedEventArgs e)
        {
            // Resetting both the field and the pager before querying makes a new search start on
            // the first page.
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
            selectFileName.FileName = string.Format("按项目统计{0}.csv", DateTime.Now.ToString("yyyyMMdd"));

            // ShowDialog returns a nullable bool, so comparing with true skips the export when the
            // dialog is cancelled.
            if (selectFileName.ShowDialog() == true)
            {
                ExportToFilecs.Export(selectFileName.FileName, ExportList);
            }
        }

        private void dp_PageChanged(object sender, BrivaRix.StockTool.ComonControl.PageChangedEventArgs e)
        {
            // Paging only re-slices SumList; changed filters take effect only through the search
            // button.
            this.page_index = e.CurrentPageIndex;
            this.showPage();
        }

       
    }
}
