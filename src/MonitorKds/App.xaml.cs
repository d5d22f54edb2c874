/*
 * Handles startup by processing command-line arguments, showing the main window modally and then
 * shutting down explicitly. Any exception raised along the way is shown in a message box before
 * shutdown.
 */
using BLL;
using System.Windows;
using Util;
using Util.Extensions;

namespace MonitorKds
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Closing windows does not end the process, so each path calls Shutdown itself.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            try
            {
                CommonBLL.handleArguments(e.Args, VersionETrade.version());

                MainWindow win = new MainWindow();
                win.ShowDialog();

                App.Current.Shutdown();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                App.Current.Shutdown();
            }
        }
    }
}
