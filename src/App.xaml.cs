using System.Windows;
using ElviLor.DataAccess;

namespace ElviLor
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The providers and the database file must be ready before MainWindow opens a screen.
            DaCommonADO.InitDatabase();
            base.OnStartup(e);
        }
    }
}
