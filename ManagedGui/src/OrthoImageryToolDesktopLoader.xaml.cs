/*
 * Hosts a web page in a window and lets the page's script hand an azimuth and a state string back
 * to the desktop. The Loaded handler attaches a helper as the browser's scripting object. The
 * script's call sets the scenario's model azimuth, keeps the state in a static field and closes
 * the window, and a later window can send that state back to the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Globalization;

namespace ManagedGui
{
    /// <summary>
    /// ComVisible lets the browser expose this object's public methods to page script as
    /// window.external.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ObjectForScriptingHelper
    {
        private readonly OrthoImageryToolDesktopLoader desktopLoader;

        public ObjectForScriptingHelper(OrthoImageryToolDesktopLoader desktopLoader)
        {
            this.desktopLoader = desktopLoader;
        }

        /// <summary>
        /// Static, so the state outlives the window that received it.
        /// </summary>
        private static string state;

        public static string State
        {
            get { return state; }
            private set { state = value; }
        }

        public void SendAzimuthAndStateToDesktop(string value, string previousState)
        {
            try
            {

                double azimuth = double.Parse(value, CultureInfo.InvariantCulture);
                // A value of -1 keeps the current azimuth; a parse failure still closes the window
                // through finally before the exception leaves.
                if (azimuth != -1)
                {
                    desktopLoader.ScenarioController.MountingModelController.ModelAzimuth = azimuth;
                }
                State = previousState;
            }
            finally
            {
                desktopLoader.Close();
            }
        }

        public void SendStateToScript()
        {
            if (State != null)
            {
                // Calls the page function ReceiveStateFromDesktop with the stored state; nothing
                // happens before any state has been received.
                desktopLoader.WebBrowser.InvokeScript("ReceiveStateFromDesktop", new string[] { State });
            }
        }
    }

    /// <summary>
    /// Interaction logic for OrthoImageryToolDesktopLoader.xaml
    /// </summary>
    public partial class OrthoImageryToolDesktopLoader : Window
    {
        private static OrthoImageryToolDesktopLoader mInstance;
            
        public OrthoImageryToolDesktopLoader()
        {
            InitializeComponent();
            this.Owner = Window.GetWindow(ManagedGuiRoot.Instance);
            // Static reference that the Unloaded handler clears, so Instance is null once the
            // window has unloaded.
            mInstance = this;
            this.Loaded += new System.Windows.RoutedEventHandler(this.YOUR_WINDOW_LOADED_EVENT_HANDLER);
            this.Unloaded += new System.Windows.RoutedEventHandler(YOUR_WINDOW_UNLOADED_EVENT_HANDLER);
        }
        
        public static OrthoImageryToolDesktopLoader Instance
        {
            get { return mInstance; }
        }

        public WebBrowser WebBrowser
        {
            get { return mWebBrowser; }
        }

        public ScenarioController ScenarioController
        {
            get { return this.DataContext as ScenarioController; }
        }
        
        private static void YOUR_WINDOW_UNLOADED_EVENT_HANDLER(object sender, RoutedEventArgs e)
        {
            mInstance = null;
        }

        private void YOUR_WINDOW_LOADED_EVENT_HANDLER(object sender, System.Windows.RoutedEventArgs e)
        {
            ObjectForScriptingHelper helper = new ObjectForScriptingHelper(this);
            mWebBrowser.ObjectForScripting = helper;
        }
    }
}
