using System.Windows;

namespace Simon
{
    /// <summary>
    /// The application that the plug-in loads. Its Startup shows the game.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            Startup += Application_Startup;
        }

        #region Event Handlers

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RootVisual = new Simon();
        }

        #endregion
    }
}
