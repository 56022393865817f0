/*
 * Routed event data carrying the page index that is now current.
 */
using System.Windows;

namespace BrivaRix.StockTool.ComonControl
{
    public class PageChangedEventArgs : RoutedEventArgs
    {
        public int CurrentPageIndex { get; set; }
    }
}
