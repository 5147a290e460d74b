using System;
using System.Windows;
using System.Threading;

namespace iMonDisplayPluginHelper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private static Mutex mutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            Boolean singleton;
            // The static field keeps the mutex referenced, so the Global name blocks a second copy
            // in any user session.
            mutex = new Mutex(true, "Global\\iMonDisplayPluginHelper", out singleton);
            // another instance of this helper is running
            if (!singleton)
            {
                Current.Shutdown();
            }

            base.OnStartup(e);
        }
    }
}
