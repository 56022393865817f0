/*
 * Runs a cash-flow ledger screen. bindDefault fills the entry and search combo boxes from the
 * key-value lookups, then bindData reads the search controls, fetches one page of CashFlow rows
 * through DaCashFlow.GetList and maps each row to a display object with lookup names. Adding a
 * record, deleting one, changing page and pressing search all end by calling bindData again, so
 * the grid follows the current page and filters. page_index is the shared paging state: the pager
 * sets it, and a new search resets it to 1. A search filter left unset is sent as a fixed default:
 * 0 for type, -1 for the ids and DateTime.MinValue for dates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BrivaRix.StockTool.ComonControl;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;

namespace ElviLor.SubControls
{
    /// <summary>
    /// Interaction logic for UCCashFlow.xaml
    /// </summary>
    public partial class UCCashFlow : UserControl
    {
        /// <summary>
        /// Rows requested per page from DaCashFlow.GetList.
        /// </summary>
        private const int PageSize = 20;
        /// <summary>
        /// Placeholder at index 0 of the add-side project and staff boxes; while it is chosen, the
        /// new record gets -1 for that id.
        /// </summary>
        private const string DEF_ADD_VAL = "-全部-";
        /// <summary>
        /// Placeholder at index 0 of the search-side type and staff boxes; while it is chosen, that
        /// filter is not resolved to a key.
        /// </summary>
        private const string DEF_SEARCH_VAL = "-未选择-";
        /// <summary>
        /// Builds a provider over every Project, mapping each Key to its Name; the entries go into
        /// the shared dict field on each read of the property.
        /// </summary>
        public ProjectInfoProvider MySearchProviderEng
        {
            get
            {
                List<Project> list = DaCommon<Project>.GetAll();
                foreach (Project pro in list)
                {
                    dict.Add(pro.Key, pro.Name);
                }
                return new ProjectInfoProvider(dict);
            }
        }
        /// <summary>
        /// Current page, set from the pager. A new search goes back to page 1.
        /// </summary>
        private int page_index = 1;
        /// <summary>
        /// Lookups that turn display strings into keys and back: kv handles categories, and the
        /// others handle projects, staff and account books.
        /// </summary>
        private KVKeyValue kv = new KVKeyValue();
        private KVGoingProject kvGoingProject = new KVGoingProject();
        private KVProject kvProject = new KVProject();
        private KVStaff kvStaff = new KVStaff();
        private KVAccountBook kvAccount = new KVAccountBook();

        /// <summary>
        /// Project key-to-name map filled by MySearchProviderEng.
        /// </summary>
        private Dictionary<object, string> dict = new Dictionary<object, string>();

        public UCCashFlow()
        {
            InitializeComponent();
            // Pre-fills the entry date with the current time, so the date check in
            // btn_cashflow_add_Click passes without any typing.
            this.dp_date.Text = DateTime.Now.ToString();
            this.bindDefault();
        }

        private void bindDefault()
        {
            // cb_type defaults to its second entry (index 1), and the category list below is built
            // from that choice.
            List<string> def = KVConstHelper.GetInstance().GetAllValue<KVCashFlowType>();
            this.cb_type.ItemsSource = def;
            cb_type.SelectedIndex = 1;

            // The search box gets DEF_SEARCH_VAL in front of the types, so index 0 means no type
            // filter.
            List<string> def_search = new List<string>() { DEF_SEARCH_VAL };
            def_search.AddRange(def);
            this.cb_type_search.ItemsSource = def_search;
            cb_type_search.SelectedIndex = 0;

            // Categories depend on the chosen type; cb_type_Selected rebuilds them when the type
            // changes.
            List<string> categories = kv.GetValues(cb_type.SelectedValue as string);
            this.cb_category.ItemsSource = categories;
            cb_category.SelectedIndex = 0;

            // Going projects fill the add box, but btn_cashflow_add_Click resolves the chosen name
            // through kvProject.
            List<string> projects = kvGoingProject.GetAllValue();
            List<string> projectItems = new List<string>() { DEF_ADD_VAL };
            projectItems.AddRange(projects);
            this.cb_project.ItemsSource = projectItems;
            cb_project.SelectedIndex = 0;

            List<string> staffs = kvStaff.GetAllValue();
            List<string> staffItems = new List<string>() { DEF_ADD_VAL };
            staffItems.AddRange(staffs);
            this.cb_staff.ItemsSource = staffItems;
            cb_staff.SelectedIndex = 0;

            List<string> staffSearchItems = new List<string>() { DEF_SEARCH_VAL };
            staffSearchItems.AddRange(staffs);
            this.cb_staff_search.ItemsSource = staffSearchItems;
            cb_staff_search.SelectedIndex = 0;

            // Account books get no placeholder, so index 0 selects the first book in both the
            // entry and search boxes.
            this.cb_accountbook.ItemsSource = kvAccount.GetAllValue();
            cb_accountbook.SelectedIndex = 0;

            // The search box is given the same list instance as the entry box.
            this.cb_accountbook_search.ItemsSource = cb_accountbook.ItemsSource;
            cb_accountbook_search.SelectedIndex = 0;
            //查询

            bindData();
            // Set after the first load so bindings in the markup can reach this control's public
            // members, such as MySearchProviderEng.
            this.DataContext = this;
        }

        /// <summary>
        /// Turns each search control into a filter value, loads page page_index, fills dg and the
        /// pager total, and writes the income and expense totals to lb_sm. An unparsable date shows
        /// a message and returns before any query, so the grid keeps its old rows.
        /// </summary>
        private void bindData()
        {
            //查询条件
            int type = 0;
            string typestr = cb_type_search.SelectedValue as string;
            if (!string.IsNullOrEmpty(typestr) && typestr != DEF_SEARCH_VAL)
            {
                type = KVConstHelper.GetInstance().GetKey<KVCashFlowType>(cb_type_search.SelectedValue as string);
            }
            // Category stays -1 when cb_category_search has no selection; cb_type_search_Selected
            // clears that box when no type is chosen.
            int category = -1;
            if (cb_category_search.SelectedValue != null)
            {
                category = kv.GetKey(cb_category_search.SelectedValue as string);
            }

            // A blank date box leaves DateTime.MinValue as the bound.
            DateTime date_start = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date_start_search.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_start_search.Text.Trim(), out date_start))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }
            DateTime date_end = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dp_date_end_search.Text.Trim()))
            {
                if (!DateTime.TryParse(dp_date_end_search.Text.Trim(), out date_end))
                {
                    MessageBox.Show("日期格式不正确！");
                    return;
                }
            }

            // The auto-complete box yields the selected item's value, which is converted to an int
            // project id.
            int project = -1;
            object val = auto_project_search.SelectedListBoxValue;
            if (val != null)
            {
                project = Convert.ToInt32(val);
            }

            int staff = -1;
            typestr = cb_staff_search.SelectedValue as string;
            if (!string.IsNullOrEmpty(typestr) && typestr != DEF_SEARCH_VAL)
            {
                staff = kvStaff.GetKey(cb_staff_search.SelectedValue as string);
            }

            // With the first book preselected, this stays -1 only when the list has no account
            // books.
            int account = -1;
            if (!string.IsNullOrEmpty(cb_accountbook_search.SelectedValue as string))
            {
                account = kvAccount.GetKey(cb_accountbook_search.SelectedValue as string);
            }

            int totalcount = 0;
            // totalcount is filled through ref and drives the pager; for example, page_index 3
            // with PageSize 20 requests the third page of 20 rows.
            List<CashFlow> list = DaCashFlow.GetList(this.page_index, PageSize, account, type, category, date_start, date_end, project, staff, ref totalcount);

            List<CashFlowObj> listV = new List<CashFlowObj>();
            if (list != null && list.Count > 0)
            {
                foreach (CashFlow obj in list)
                {
                    listV.Add(new CashFlowObj()
                    {
                        Key = obj.Key,
                        Type = KVConstHelper.GetInstance().GetValue<KVCashFlowType>(obj.Type),
                        Category = this.kv.GetValue(obj.Category),
                        Amount = obj.Amount,
                        InitDate = obj.Date,
                        Project = this.kvProject.GetValue(obj.ProjectId),
                        Staff = this.kvStaff.GetValue(obj.StaffId),
                        AccountBook = this.kvAccount.GetValue(obj.AccountBookId),
                        Memo = obj.Memo
                    });
                }

                // Totals reuse every filter except type, which is fixed to In and then Out, so
                // both figures appear even when the search picks one type; they are only computed
                // when the current page has rows.
                decimal income = DaCashFlow.GetTotal(account, (int)KVCashFlowType.emCashFlowType.In, category, date_start, date_end, project, staff);
                decimal expense = DaCashFlow.GetTotal(account, (int)KVCashFlowType.emCashFlowType.Out, category, date_start, date_end, project, staff);
                this.lb_sm.Text = "总收入:" + income + "，总支出" + expense;
            }
            else
            {
                this.lb_sm.Text = "没有符合条件的记录";
            }

            // An empty listV clears the grid when nothing matches.
            this.dg.ItemsSource = listV;

            //总数据量
            this.dp.TotalCount = totalcount;
        }

        /// <summary>
        /// Validates the entry form, builds a CashFlow and saves it. A failed save is shown as a
        /// message, and the list is reloaded either way.
        /// </summary>
        private void btn_cashflow_add_Click(object sender, RoutedEventArgs e)
        {
            //验证
            int type = KVConstHelper.GetInstance().GetKey<KVCashFlowType>(cb_type.SelectedValue as string);
            int category = kv.GetKey(cb_category.SelectedValue as string);

            decimal amount = 0;
            // The amount must parse as a decimal; for example, "12.50" passes and blank text
            // fails.
            if (!decimal.TryParse(tb_amount.Text.Trim(), out amount))
            {
                MessageBox.Show("金额应该填写数字！");
                return;
            }

            DateTime date = DateTime.MinValue;
            // The date is required here, unlike the search dates, where blank means no bound.
            if (!string.IsNullOrEmpty(dp_date.Text.Trim()))
            {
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

            // Leaving the placeholder chosen stores -1 as the id.
            int project = -1;
            string typestr = cb_project.SelectedValue as string;
            if (!string.IsNullOrEmpty(typestr) && typestr != DEF_ADD_VAL)
            {
                project = kvProject.GetKey(cb_project.SelectedValue as string);
            }
            int staff = -1;
            typestr = cb_staff.SelectedValue as string;
            if (!string.IsNullOrEmpty(typestr) && typestr != DEF_ADD_VAL)
            {
                staff = kvStaff.GetKey(cb_staff.SelectedValue as string);
            }
            int account = -1;
            if (!string.IsNullOrEmpty(cb_accountbook.SelectedValue as string))
            {
                account = kvAccount.GetKey(cb_accountbook.SelectedValue as string);
            }
            string memo = this.tb_memo.Text.Trim();

            CashFlow cfobj = new CashFlow()
            {
                Type = type,
                Category = category,
                Amount = amount,
                Date = date,
                ProjectId = project,
                StaffId = staff,
                AccountBookId = account,
                Memo = memo
            };
            try
            {
                DaCommon<CashFlow>.Add(cfobj);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Reloads page_index unchanged rather than going back to page 1.
            this.bindData();
        }

        #region 分类

        #region 分页

        /// <summary>
        /// Stores the pager's page before reloading, because bindData reads page_index.
        /// </summary>
        private void dp_PageChanged(object sender, PageChangedEventArgs e)
        {
            page_index = e.CurrentPageIndex;
            this.bindData();
        }

        #endregion

        #region 明细

        /// <summary>
        /// Each row's delete button carries the row key in CommandParameter. The row is deleted
        /// only after a Yes answer, and the grid reloads even when the delete throws.
        /// </summary>
        private void dg_cashflow_remove_Click(object sender, RoutedEventArgs e)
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
                    DaCommon<CashFlow>.Delete(key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                this.bindData();
            }
        }

        #endregion

        #region 查询

        private void cb_type_Selected(object sender, RoutedEventArgs e)
        {
            // Refills the entry categories for the new type and selects the first one.
            this.cb_category.ItemsSource = kv.GetValues(cb_type.SelectedValue as string);
            cb_category.SelectedIndex = 0;
        }

        private void cb_type_search_Selected(object sender, RoutedEventArgs e)
        {
            // With a real type chosen, the search categories follow it; with the placeholder, the
            // box is emptied so bindData leaves category at -1.
            string typestr = cb_type_search.SelectedValue as string;
            if (!string.IsNullOrEmpty(typestr) && typestr != DEF_SEARCH_VAL)
            {
                this.cb_category_search.ItemsSource = kv.GetValues(typestr);
                cb_category_search.SelectedIndex = 0;
            }
            else
            {
                this.cb_category_search.ItemsSource = null;
            }
        }

        private void btn_search_Click(object sender, RoutedEventArgs e)
        {
            // Both the field and the pager go back to 1, so the new filters start on the first
            // page and the pager shows the same page.
            page_index = 1;
            dp.CurrentPageIndex = 1;
            bindData();
        }

        #endregion

        #endregion
    }
}
