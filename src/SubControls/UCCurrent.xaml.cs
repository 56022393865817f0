/*
 * Shows a paged grid of current entries and lets the user add or delete entries. Each entry
 * becomes a display row whose type and project names are looked up from key-value tables. Every
 * path that changes data or the page ends in bindData. It re-reads the current page, the total
 * count and the two type totals, so the grid, pager and summary label stay in step. The page size
 * is fixed at 20, and page_index is the only state shared between paging and loading.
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
using System.Windows.Input;

namespace ElviLor.SubControls
{
    /// <summary>
    /// UCCurrent.xaml 的交互逻辑
    /// </summary>
    public partial class UCCurrent : UserControl
    {
        private const int PageSize = 20;
        private int page_index = 1;
        /// <summary>
        /// Shared by the constructor, bindData and btn_add_Click, so the project names offered in
        /// the combo box and those shown in the grid come from the same lookup.
        /// </summary>
        private KVGoingProject kvProject = new KVGoingProject();

        public UCCurrent()
        {
            InitializeComponent();
            cb_type.ItemsSource = KVConstHelper.GetInstance().GetAllValue<KVCurrentType>();
            cb_type.SelectedIndex = 0;
            cb_project.ItemsSource = kvProject.GetAllValue();
            // Seeds the date box with the current time so an add works without typing a date;
            // btn_add_Click parses this text back.
            dp_date.Text = DateTime.Now.ToString();
            // Loads the first page before DataContext is set; bindData sets the grid and pager
            // directly rather than through bindings.
            bindData();

            this.DataContext = this;
        }
        private void bindData()
        {
            int total = 0;
            // total is passed by ref so the query can report the full row count across all pages;
            // it stays 0 if the call leaves it unset.
            List<Current> lst = DaCommon<Current>.GetList(page_index, PageSize, ref total);
            if (lst != null && lst.Count > 0)
            {
                List<CurrentObj> lstobj = new List<CurrentObj>();
                foreach (Current bo in lst)
                {
                    string typestr = KVConstHelper.GetInstance().GetValue<KVCurrentType>(bo.Type);
                    string projectstr = this.kvProject.GetValue(bo.ProjectId);
                    // The entity Key is copied into the row so each display row still identifies
                    // its stored entry after names replace the ids.
                    lstobj.Add(new CurrentObj { Key = bo.Key, Type = typestr, Amount = bo.Amount, Date = bo.Date, Project = projectstr, Memo = bo.Memo });
                }
                dg.ItemsSource = lstobj;
                dp.TotalCount = total;

            }
            else
            {
                // An empty page clears the grid but still gives the pager its count, so no stale
                // rows remain visible.
                dg.ItemsSource = null;
                dp.TotalCount = total;
            }
            // Type 1 fills the first half of the label and -1 the second. Both are read again on
            // every reload, so adds and deletes show in the label.
            decimal sumin = DaCurrent.GetTotal((int)KVCurrentType.emCurrentType.In);
            decimal sumout = DaCurrent.GetTotal((int)KVCurrentType.emCurrentType.Out);
            lb_sm.Text = "应收:" + sumin + ",应付:" + sumout;
        }

        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            // Maps the chosen type text back to its numeric key; the combo box is preselected to
            // index 0 in the constructor.
            int type = KVConstHelper.GetInstance().GetKey<KVCurrentType>(this.cb_type.SelectedValue as string);
            DateTime date = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date.Text.Trim()))
            {
                // Parsed with the current culture.
                if (!DateTime.TryParse(dp_date.Text.Trim(), out date))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }
            else
            {
                MessageBox.Show("请填写日期！");
                return;
            }

            decimal amount = 0;
            // decimal.TryParse rejects empty or non-numeric text, so an amount is required;
            // fractional amounts are accepted.
            if (!decimal.TryParse(tb_amount.Text.Trim(), out amount))
            {
                MessageBox.Show("金额应该填写数字！");
                return;
            }



            // -1 stands for no project when nothing is selected in the combo box.
            int pkey = -1;
            if (!string.IsNullOrEmpty(cb_project.SelectedValue as string))
            {
                pkey = this.kvProject.GetKey(cb_project.SelectedValue as string);
            }
            string memo = tb_memo.Text.Trim();
            Current newobj = new Current()
            {
                Type = type,
                Amount = amount,
                Date = date,
                ProjectId = pkey,
                Memo = memo
            };

            try
            {
                DaCommon<Current>.Add(newobj);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
            // Reloads whether or not Add threw, so the grid and totals reflect what is stored
            // either way.
            bindData();
        }

        private void dp_PageChanged(object sender, PageChangedEventArgs e)
        {
            // Each page change queries the store again for just that page.
            page_index = e.CurrentPageIndex;
            bindData();
        }

        private void dg_remove_Click(object sender, RoutedEventArgs e)
        {
            Button bt = e.OriginalSource as Button;
            object obj = bt.CommandParameter;
            // The button's CommandParameter carries the row key and is converted before the
            // confirmation prompt; only a Yes answer deletes.
            int key = Convert.ToInt32(obj);
            MessageBoxResult result = MessageBox.Show("确认要删除所选行吗？", "提示",
            MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                try
                {
                    DaCommon<Current>.Delete(key);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
                // The reload sits inside the Yes branch, so a No answer leaves the grid untouched.
                bindData();
            }
        }



    }
}
