/*
 * Edits the key-value entries that are grouped by cash-flow type. bindData fills the type box and
 * loads page page_index of KeyValueObj rows, 20 at a time, into dg, with the total sent to the
 * pager. Adding needs a type and a name, and deleting needs a Yes answer. Both reload the current
 * page afterwards, as does a page change.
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
    /// Interaction logic for ucConfig.xaml
    /// </summary>
    public partial class ucConfig : UserControl
    {
        private const int PageSize = 20;

        /// <summary>
        /// Replaced with a new page on each bindData call and given to dg directly.
        /// </summary>
        public List<KeyValueObj> KeyValues { get; set; }

        public ucConfig()
        {
            InitializeComponent();
            this.bindData();
            // The selection is set after bindData because bindData is what fills cb_type's items.
            this.cb_type.SelectedIndex = 0;
            this.DataContext = this;
        }

        private int page_index = 1;

        /// <summary>
        /// Refills cb_type's items on every load, not only at start-up, before fetching the page.
        /// </summary>
        private void bindData()
        {
            this.cb_type.ItemsSource = KVConstHelper.GetInstance().GetAllValue<KVCashFlowType>();

            int count = 0;

            // count is filled through ref and becomes the pager total.
            this.KeyValues = GetList.GetListKeyValue(page_index, PageSize, ref count);
            //绑定
            this.dg.ItemsSource = this.KeyValues;

            //总数据量
            this.dp.TotalCount = count;
        }

        /// <summary>
        /// Keeps the chosen page in page_index, because bindData reads it.
        /// </summary>
        private void dp_PageChanged(object sender, PageChangedEventArgs e)
        {
            page_index = e.CurrentPageIndex;
            this.bindData();
        }

        /// <summary>
        /// The row key comes from the button's CommandParameter. The delete runs only after a Yes
        /// answer, errors are shown, and the grid reloads either way.
        /// </summary>
        private void dg_remove_Click(object sender, RoutedEventArgs e)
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
                    DaCommon<KeyValue>.Delete(key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                this.bindData();
            }
        }

        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            //验证
            string type_str = cb_type.SelectedValue as string;
            if (string.IsNullOrEmpty(type_str))
            {
                MessageBox.Show("请选择类型！");
                return;
            }
            // The type text shown in cb_type is mapped back to its KVCashFlowType key, which is
            // stored in KeyValue.Type.
            int type = KVConstHelper.GetInstance().GetKey<KVCashFlowType>(type_str);

            string name = tb_name.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("请填写名称！");
                return;
            }

            string memo = tb_memo.Text.Trim();

            try
            {
                // The trimmed name goes into Value and the memo may be empty. A failed add is
                // shown as a message before the reload.
                DaCommon<KeyValue>.Add(new KeyValue() { Type = type, Value = name, Memo = memo });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            this.bindData();
        }
    }
}
