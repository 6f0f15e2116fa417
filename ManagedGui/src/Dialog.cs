/*
 * Base window for the program's dialogs. It merges the shared standard-button resources, centres
 * itself on screen and wires the Loaded, Unloaded, Closing and Closed events to virtual handlers
 * that subclasses override. When hosted in a browser it stays topmost and disables the root view
 * while loaded. Otherwise it makes the process's main window its Win32 owner.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    /// <summary>
    /// 对话框基类
    /// </summary>
    public class Dialog : Window
    {
        public Dialog()
        {
            ResourceDictionary resdic =
                Application.LoadComponent(new Uri(@"/ManagedGui;component/Controls/StdDialogBtnsDictionary.xaml", UriKind.Relative)) as ResourceDictionary;
            this.Resources.MergedDictionaries.Add(resdic);

            Loaded += OnLoaded;
            Unloaded += OnUnLoaded;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            
            this.Closing += new System.ComponentModel.CancelEventHandler(OnDialogClosing);
            this.Closed += new EventHandler(OnDialogClosed);
            if (BrowserInteropHelper.IsBrowserHosted)
            {
                // A browser-hosted dialog gets no owner window, so Topmost is what keeps it above
                // the page.
                this.Topmost = true;
            }
            else
            {
                // If the process has no main window yet, this handle is zero and the dialog gets
                // no owner.
                IntPtr exeHandle = Process.GetCurrentProcess().MainWindowHandle;
                WindowInteropHelper wih = new WindowInteropHelper(this);
                wih.Owner = exeHandle;
            }
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (BrowserInteropHelper.IsBrowserHosted)
            {
                // Disabling the root view blocks input to the page while the dialog is shown;
                // OnUnLoaded re-enables it.
                ManagedGuiRoot.Instance.IsEnabled = false;
            }
        }

        protected virtual void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            if (BrowserInteropHelper.IsBrowserHosted)
            {
                ManagedGuiRoot.Instance.IsEnabled = true;
            }
        }

        protected virtual void OnDialogClosed(object sender, EventArgs e)
        {
        }

        protected virtual void OnDialogClosing(object sender, CancelEventArgs e)
        {
        }
    }
}
