using System.Windows;

namespace EvtaVel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// WPF raises this before StartupUri opens Login.xaml.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
        }
    }
}
