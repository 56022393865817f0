/*
 * Totals cash flows by calendar month for one account book and a date range. It shows the monthly
 * income and outgoings a page at a time and exports every month to CSV. bindData does the query
 * and grouping once and stores the result in SumList and ExportList. After that, paging only
 * re-slices SumList in showPage, and export reads ExportList. The search button resets the page to
 * 1 before reloading, while the constructor selects the first account book, if any, and loads at
 * once.
 */
using BrivaRix.StockTool.ComonControl;
using Microsoft.Win32;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using ElviLor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace ElviLor.SubControls
{
    /// <summary>
    /// UCSearch_ByDate.xaml 的交互逻辑
    /// </summary>
    public partial class UCSearch_ByDate : UserControl
    {
        
        private const int PageSize = 20;
        private int page_index = 1;
        /// <summary>
        /// Maps account book names to keys, both for the combo box items and for the query filter.
        /// </summary>
        private KVAccountBook kvAccount = new KVAccountBook();
        private List<MonthSum> SumList = new List<MonthSum>();  //页面显示可以用的list
        private List<IExporSource> ExportList = new List<IExporSource>();   //控制分页、排序后可以导出的list


        public UCSearch_ByDate()
        {
            InitializeComponent();
            List<string> kvList = kvAccount.GetAllValue();
            cb_accountbook.ItemsSource = kvList;
            if (kvList!=null && kvList.Count>0)
	        {
		        cb_accountbook.SelectedIndex=0;
	        }
            this.bindData();
            this.DataContext = this;
        }


        private void bindData()
        {
            DateTime startdate = DateTime.MinValue;
            // Empty date text leaves MinValue and is passed on as is; unparsable text shows a
            // message and returns before anything is reloaded, so the previous grid and totals
            // stay.
            if (!string.IsNullOrEmpty(dp_date_start.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_start.Text.Trim(), out startdate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }
            DateTime enddate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date_end.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_end.Text.Trim(), out enddate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }
            // -1 is sent to the query when no account book is selected.
            int kvAccountBook_key = -1;

            //选中了某种账户才查找
            if (!string.IsNullOrEmpty(cb_accountbook.SelectedValue as string))
            {
                kvAccountBook_key = kvAccount.GetKey(cb_accountbook.SelectedValue as string);
            }

            //查询所有流水
            List<CashFlow> lst = DaCashFlow.GetList(kvAccountBook_key, startdate, enddate);

            //按月统计
            Dictionary<string, MonthSum> dicSum = new Dictionary<string, MonthSum>();
            if (lst != null && lst.Count > 0)
            {
                foreach (CashFlow cash in lst)
                {
                    // The key holds only year and month, so flows on different days of the same
                    // month land in one MonthSum.
                    string month = cash.Date.Year + "年" + cash.Date.Month + "月";
                    if (dicSum.ContainsKey(month))
                    {
                        MonthSum ms = dicSum[month];
                        // Only the In type counts as income; every other type value is added to
                        // Outcome.
                        if (cash.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {
                            ms.Income += cash.Amount;
                        }
                        else
                        {
                            ms.Outcome += cash.Amount;
                        }
                    }
                    else
                    {

                        // The first flow of a month creates its MonthSum with only the matching
                        // side set; for example, an Out of 40 followed by an In of 100 in the same
                        // month ends as Outcome 40, Income 100.
                        if (cash.Type == (int)KVCashFlowType.emCashFlowType.In)
                        {

                            dicSum.Add(month, new MonthSum { Month = month, Income = cash.Amount });
                        }
                        else
                        {
                            dicSum.Add(month, new MonthSum { Month = month, Outcome = cash.Amount });
                        }

                    }


                }

            }
            SumList.Clear();
            SumList = dicSum.Values.ToList();

            // The pager counts months, not individual flows.
            this.dp.TotalCount = SumList.Count();


            //准备导出数据
            ExportList.Clear();
            // ExportList receives every month, not just the visible page, so the export ignores
            // paging.
            foreach (MonthSum sm in SumList)
            {
                ExportList.Add(sm);
            }


            // The label totals all months in the result, not only the current page.
            decimal in_sum = SumList.Sum(d => d.Income);
            decimal out_sum = SumList.Sum(d => d.Outcome);
            lb_sm.Text = "收入:" + in_sum + ",支出:" + out_sum;
            showPage();


        }


        private void btn_search_Click(object sender, RoutedEventArgs e)
        {
            // Both the field and the pager go back to page 1, so a new search that yields fewer
            // months is not shown at an empty later page.
            page_index = 1;
            dp.CurrentPageIndex = 1;
            this.bindData();
        }


        private void btn_export_Click(object sender, RoutedEventArgs e)
        {



            // ExportList is refilled by each bindData; when no flows matched it is empty and
            // nothing is written.
            if (this.ExportList == null || this.ExportList.Count <= 0)
            {
                MessageBox.Show("没有数据可导出。");
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "请选择文件位置";
            sfd.Filter = "CSV(*.CSV)|*.CSV";
            sfd.InitialDirectory = @"d:\";
            // The default file name carries today's date formatted as yyyyMMdd.
            sfd.FileName = string.Format("按日期统计{0}.csv", DateTime.Now.ToString("yyyyMMdd"));
            if (sfd.ShowDialog() == true)
            {
                ExportToFilecs.Export(sfd.FileName, this.ExportList);
            }
        }



        private void dp_PageChanged(object sender, PageChangedEventArgs e)
        {
            page_index = e.CurrentPageIndex;
            // No query runs here; the months already in SumList are re-sliced for the new page.
            showPage();
        }

        private void showPage()
        {
            if (SumList.Count > 0)
            {
                // page_index is 1-based: page 2 skips 20 months and shows the next 20.
                this.dg.ItemsSource = this.SumList.Skip(PageSize * (page_index - 1)).Take(PageSize);
            }
            else
            {
                // With no months, the grid is cleared.
                this.dg.ItemsSource = null;
            }

        }


    }
}
