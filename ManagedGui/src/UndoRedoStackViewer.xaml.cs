/*
 * Code-behind for a window whose content is defined in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ManagedGui.MvvmFoundation;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for UndoRedoStackViewer.xaml
    /// </summary>
    public partial class UndoRedoStackViewer : Window
    {
        public UndoRedoStackViewer()
        {
            InitializeComponent();
        }
    }
}
