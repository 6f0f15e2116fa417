using System.Windows;

namespace ManagedGui
{
    /// <summary>
    /// Shows the progress of a running test script, with a button that stops it.
    /// </summary>
    public partial class TestScriptProgessView : Window
    {
        public TestScriptProgessView()
        {
            InitializeComponent();
        }
    }
}
