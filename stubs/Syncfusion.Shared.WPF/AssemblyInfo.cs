// Stands in for the assembly attributes of Syncfusion.Shared.WPF: maps the Syncfusion XAML
// namespace to Syncfusion.Windows.Shared.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Shared")]
