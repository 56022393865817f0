/*
 * Routed event data for a page change about to happen: old and new index plus a settable cancel
 * flag.
 */
using System.Windows;

namespace BrivaRix.StockTool.ComonControl
{
    public class PageChangingEventArgs : RoutedEventArgs
    {
        public int OldPageIndex
        {
            get;
            set;
        }
        public int NewPageIndex
        {
            get;
            set;
        }
        public bool IsCancel
        {
            get;
            set;
        }
    }
}
