using System;
using System.Windows;
using System.Windows.Controls;

namespace BrivaRix.StockTool.ComonControl
{
    /// <summary>
    /// Pages a list of TotalCount rows, 20 a page. CurrentPageIndex starts at 1. PageChanging is
    /// raised before a change and can cancel it; PageChanged is raised after it.
    /// </summary>
    public partial class DataPager : UserControl
    {
        private const int PageSize = 20;

        private int _totalCount;

        /// <summary>
        /// Set by a screen that starts a new search; the next TotalCount shows it.
        /// </summary>
        public int CurrentPageIndex { get; set; } = 1;

        /// <summary>
        /// The number of rows in all pages. Setting it keeps the current page.
        /// </summary>
        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                _totalCount = value;
                Refresh();
            }
        }

        private int PageCount
        {
            get { return Math.Max(1, (_totalCount + PageSize - 1) / PageSize); }
        }

        public event EventHandler<PageChangingEventArgs> PageChanging;

        public event EventHandler<PageChangedEventArgs> PageChanged;

        public DataPager()
        {
            InitializeComponent();
            Refresh();
        }

        private void GoTo(int index)
        {
            index = Math.Max(1, Math.Min(index, PageCount));
            if (index == CurrentPageIndex)
            {
                return;
            }
            PageChangingEventArgs changing = new PageChangingEventArgs { OldPageIndex = CurrentPageIndex, NewPageIndex = index };
            PageChanging?.Invoke(this, changing);
            if (changing.IsCancel)
            {
                return;
            }
            CurrentPageIndex = index;
            Refresh();
            PageChanged?.Invoke(this, new PageChangedEventArgs { CurrentPageIndex = index });
        }

        private void Refresh()
        {
            lb_info.Text = "第" + CurrentPageIndex + "/" + PageCount + "页，共" + _totalCount + "条";
            btn_first.IsEnabled = btn_prev.IsEnabled = CurrentPageIndex > 1;
            btn_next.IsEnabled = btn_last.IsEnabled = CurrentPageIndex < PageCount;
        }

        private void btn_first_Click(object sender, RoutedEventArgs e)
        {
            GoTo(1);
        }

        private void btn_prev_Click(object sender, RoutedEventArgs e)
        {
            GoTo(CurrentPageIndex - 1);
        }

        private void btn_next_Click(object sender, RoutedEventArgs e)
        {
            GoTo(CurrentPageIndex + 1);
        }

        private void btn_last_Click(object sender, RoutedEventArgs e)
        {
            GoTo(PageCount);
        }
    }
}
