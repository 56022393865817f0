/*
 * Manages account books on one screen. bindData loads page page_index of AccountBookObj rows, 20
 * at a time, into dg_accountbook and gives the pager the total count. The pager, the delete button
 * and the add button each change the data or the page and then call bindData again, so the grid
 * follows the current page.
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
    /// Interaction logic for ucAccountBook.xaml
    /// </summary>
    public partial class ucAccountBook : UserControl
    {
        private const int PageSize = 20;

        /// <summary>
        /// Replaced with a new page on each bindData call; the grid is also given the same list
        /// directly.
        /// </summary>
        public List<AccountBookObj> AccountBooks { get; set; }

        public ucAccountBook()
        {
            InitializeComponent();
            this.bindData();
            this.DataContext = this;
        }

        private int page_index = 1;

        /// <summary>
        /// count is filled through ref by GetList.GetListAccountBook and becomes the pager total.
        /// </summary>
        private void bindData()
        {
            int count = 0;

            this.AccountBooks = GetList.GetListAccountBook(page_index, PageSize, ref count);
            //绑定
            this.dg_accountbook.ItemsSource = this.AccountBooks;

            //总数据量
            this.dp_accountbook.TotalCount = count;
        }

        /// <summary>
        /// Keeps the chosen page in page_index, then reloads.
        /// </summary>
        private void dp_accountbook_PageChanged(object sender, PageChangedEventArgs e)
        {
            page_index = e.CurrentPageIndex;
            this.bindData();
        }

        /// <summary>
        /// The row key comes from the clicked button's CommandParameter. A Yes answer deletes the
        /// row, any error is shown, and the grid reloads either way.
        /// </summary>
        private void dg_accountbook_remove_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            object obj = btn.CommandParameter;
            int key = Convert.ToInt32(obj);

            MessageBoxResult result = MessageBox.Show("确认要删除所选行吗？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                //确认执行删除
                try
                {
                    DaCommon<AccountBook>.Delete(key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                this.bindData();
            }
        }

        /// <summary>
        /// A blank or whitespace-only name stops the add; the memo may be empty. A failed save is
        /// shown, and the grid still reloads.
        /// </summary>
        private void btn_accountbook_add_Click(object sender, RoutedEventArgs e)
        {
            //验证
            string name = tb_accountbook_name.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("请填写名称！");
                return;
            }

            try
            {
                DaCommon<AccountBook>.Add(new AccountBook() { Name = name, Memo = tb_accountbook_memo.Text.Trim() });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            this.bindData();
        }
    }
}
