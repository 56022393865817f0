/*
 * Lists projects a page at a time and lets the user add one from the form fields or delete one
 * from its grid row. The add handler checks the name, the two integer sums and the two dates in
 * that order. It stops at the first failure with a message, then stores the project and reloads.
 * Every path ends in bindData, which re-reads the current page and total and depends only on
 * page_index as set by the pager.
 */
using BrivaRix.StockTool.ComonControl;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ElviLor.SubControls
{
    /// <summary>
    /// ucProject.xaml 的交互逻辑
    /// </summary>
    public partial class ucProject : UserControl
    {
        private const int PageSize = 20;
        private int page_index = 1;
        /// <summary>
        /// Holds the rows of the current page; bindData replaces the list on each reload and also
        /// sets it as the grid's source.
        /// </summary>
        public List<ProjectObj> Projects { get; set; }


        public ucProject()
        {
            InitializeComponent();
            // The start date defaults to today; the end date box is left as it is.
            this.dpStart.Text = DateTime.Now.ToShortDateString();

            cbStatus.ItemsSource = KVConstHelper.GetInstance().GetAllValue<KVProjectStatus>();
            // Preselects the second status value, so a new project gets that status unless the
            // user changes it.
            cbStatus.SelectedIndex = 1;

            bindData();

            this.DataContext = this;
        }


        private void bindData()
        {
            int total = 0;
            // total is passed by ref so the call can report the full project count for the pager.
            Projects = GetList.GetListProject(page_index, PageSize, ref total);
            this.dg_project.ItemsSource = Projects;
            dp_project.TotalCount = total;
        }


        private void btn_project_add_Click(object sender, RoutedEventArgs e)
        {
            string name = tb_project_name.Text.Trim();
            // The name is the only required field; every other field may be left empty.
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("名称不能为空！");
                return;
            }
            string contractsum_str = tb_ContractSum.Text.Trim();
            int contractsum = 0;
            // Empty text saves as 0. Non-numeric, fractional ("12.5") or out-of-range text is refused.
            if (!string.IsNullOrEmpty(contractsum_str) && !int.TryParse(contractsum_str, out contractsum))
            {
                MessageBox.Show("合同金额应该填写整数！");
                return;
            }

            string sum_str = tb_Sum.Text.Trim();
            int sum = 0;
            // Same rule as the contract sum.
            if (!string.IsNullOrEmpty(sum_str) && !int.TryParse(sum_str, out sum))
            {
                MessageBox.Show("决算金额应该填写整数！");
                return;
            }

            string statusStr = cbStatus.SelectedValue as string;
            // Turns the chosen status text back into its numeric key.
            int status = KVConstHelper.GetInstance().GetKey<KVProjectStatus>(statusStr);

            DateTime startdate = DateTime.MinValue;
            string start_str = dpStart.Text.Trim();
            // An empty start or end date saves as DateTime.MinValue; only text that is present but
            // unparsable stops the add.
            if (!string.IsNullOrEmpty(start_str))
            {
                if (!DateTime.TryParse(start_str, out startdate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            DateTime enddate = DateTime.MinValue;
            string end_str = dpEnd.Text.Trim();
            if (!string.IsNullOrEmpty(end_str))
            {
                if (!DateTime.TryParse(end_str, out enddate))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            Project newobj = new Project()
            {
                Name = name,
                StartDate = startdate,
                ContractSum = contractsum,
                EndDate = enddate,
                Sum = sum,
                Status = status,
                Memo = this.tb_Memo.Text.Trim()
            };

            try
            {
                DaCommon<Project>.Add(newobj);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
            // Runs even when Add threw, so the grid matches the store either way.
            bindData();


        }

        private void dp_project_PageChanged(object sender, PageChangedEventArgs e)
        {
            // Each page change queries the store again for that page.
            page_index = e.CurrentPageIndex;
            bindData();
        }

        private void dg_project_remove_Click(object sender, RoutedEventArgs e)
        {
            Button bt = e.OriginalSource as Button;
            object obj = bt.CommandParameter;
            // Convert.ToInt32 turns the button's CommandParameter into the project key before the
            // confirmation prompt.
            int key = Convert.ToInt32(obj);
            MessageBoxResult result = MessageBox.Show("确认要删除所选行吗？", "提示",
            MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                try
                {
                    DaCommon<Project>.Delete(key);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
                // Inside the Yes branch, so cancelling leaves the list unchanged.
                bindData();
            }
        }

    }
}
