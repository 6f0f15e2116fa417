// Stands in for the namespace Syncfusion.Pdf.Grid of Syncfusion.Pdf. ScenarioManagerController
// imports it but uses none of its types, so this only makes the namespace exist.
namespace Syncfusion.Pdf.Grid
{
    static class NamespaceHolder
    {
    }
}
