/*
 * Lists staff twenty a page in a grid, with a pager, an add form and a delete button for each row.
 * Every change reloads the current page through bindData. bindData also hands the pager the total,
 * so the pager redraws its page count. page_index follows the pager's PageChanged, and add and
 * delete leave it as it is, so the grid stays on the same page after either.
 */
namespace ElviLor.SubControls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using BrivaRix.StockTool.ComonControl;
    using ElviLor.Biz;
    using ElviLor.DataAccess;
    using System.Windows.Controls.Primitives;
    using ElviLor.DataAccess.Entity;
    /// <summary>
    /// 员工: the same screen as ucAccountBook, for Staff rows.
    /// </summary>
    public partial class ucStaff : UserControl
    {
        private const int PageSize = 20;

        public List<StaffObj> Staffs { get; set; }

        public ucStaff()
        {
            InitializeComponent();
            this.bindData();
            this.DataContext = this;
        }

        private int page_index = 1;

        private void bindData()
        {
            int count = 0;

            // count comes back as the number of all staff rows, not just this page's, so the pager
            // can work out the pages: 45 staff give (45 + 19) / 20 = 3 pages.
            this.Staffs = GetList.GetListStaff(page_index, PageSize, ref count);
            //绑定
            this.dg_staff.ItemsSource = this.Staffs;

            //总数据量
            this.dp_staff.TotalCount = count;
        }

        private void dp_staff_PageChanged(object sender, PageChangedEventArgs e)
        {
            page_index = e.CurrentPageIndex;
            this.bindData();
        }

        private void dg_staff_remove_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            object obj = btn.CommandParameter;
            // CommandParameter is read as the integer key that DaCommon<Staff>.Delete removes.
            int key = Convert.ToInt32(obj);

            MessageBoxResult result = MessageBox.Show("确认要删除所选行吗？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                //确认执行删除
                try
                {
                    DaCommon<Staff>.Delete(key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                // Reloads whether or not Delete threw, so the grid shows what the table now holds.
                this.bindData();
            }
        }

        private void btn_staff_add_Click(object sender, RoutedEventArgs e)
        {
            //验证
            string name = tb_staff_name.Text.Trim();
            // The name is trimmed first, so a name of only spaces is refused; the memo may be
            // empty.
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("请填写姓名！");
                return;
            }

            // A failed Add is shown and the list still reloads; the text boxes keep their input
            // either way.
            try
            {
                DaCommon<Staff>.Add(new Staff() { Name = name, Memo = tb_staff_memo.Text.Trim() });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            this.bindData();
        }
    }
}
