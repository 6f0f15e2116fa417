namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for StationView.xaml
    /// </summary>
    public partial class StationView
    {
        public StationView()
        {
            this.InitializeComponent();
        }
    }
}
