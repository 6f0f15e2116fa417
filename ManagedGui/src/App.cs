using System;
using System.IO;
using System.Windows;
using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// The program's start. It does what the native host did for ManagedGuiRoot: creates the main
    /// window, the root and its startup session (the session folder given on the command line),
    /// shows it, gives it focus and disposes it when the window closes. The host's unit settings
    /// have no source here, so Units keeps its defaults (metric, Celsius).
    /// </summary>
    public partial class App
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The root subscribes to the main window's Loaded and Closed events while it is built.
            var window = new Window { Title = Locale.LoadString("STR_AppName"), WindowState = WindowState.Maximized };
            MainWindow = window;
            var root = new ManagedGuiRoot();
            if (root.AdminRequired)
            {
                root.Dispose();
                Shutdown();
                return;
            }

            // The session is named after its folder, as DesignerDebug names it.
            if (e.Args.Length > 0)
            {
                var sessionDir = Path.GetFullPath(e.Args[0].Replace('/', '\\')).TrimEnd('\\');
                var tokens = sessionDir.Split('\\', '/');
                var sessionName = tokens[tokens.Length - 1];
                var index = sessionName.IndexOf(';');
                if (index != -1)
                    sessionName = sessionName.Substring(index + 1);
                root.SetCurrentStartupSession(sessionName, sessionDir);
            }

            window.Content = root;
            window.Closed += delegate { root.Dispose(); };
            window.Show();
            root.ForceGetFocus();
        }
    }
}
