// Stands in for the assembly attributes of Syncfusion.Tools.WPF: maps the Syncfusion XAML
// namespace to Syncfusion.Windows.Tools.Controls and points WPF at Themes/Generic.xaml for the
// WizardControl's look.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Tools.Controls")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
