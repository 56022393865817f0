using System;
using System.Windows;
using System.Windows.Controls;

namespace ElviLor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each menu entry's Tag names a screen. A new instance is shown every time, so the screen
        /// loads current data.
        /// </summary>
        private void menu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = e.OriginalSource as MenuItem;
            if (item != null && item.Tag is Type)
            {
                cc_screen.Content = Activator.CreateInstance((Type)item.Tag);
            }
        }
    }
}
