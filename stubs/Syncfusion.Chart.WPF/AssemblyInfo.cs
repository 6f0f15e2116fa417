// Stands in for the assembly attributes of Syncfusion.Chart.WPF: maps the Syncfusion XAML
// namespace to Syncfusion.Windows.Chart.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Chart")]
