namespace ManagedGui
{
	/// <summary>
	/// Interaction logic for UnitToggleViewer.xaml
	/// </summary>
	public partial class UnitToggleViewer
	{
		public UnitToggleViewer()
		{
			InitializeComponent();
		}
	}
}
