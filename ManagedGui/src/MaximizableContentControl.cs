using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// A panel of the main window (the results, the main view, the layout view). Its template
    /// picks the data template for its content through MaximizableRootTemplateSelector, by
    /// PanelContentType, from the resources of DataTemplateSource.
    /// </summary>
    public class MaximizableContentControl : ContentControl
    {
        public enum ContentType
        {
            ResultsView,
            MainView,
            LayoutView
        }

        public static readonly DependencyProperty PanelContentTypeProperty =
            DependencyProperty.Register("PanelContentType", typeof(ContentType), typeof(MaximizableContentControl), new PropertyMetadata(ContentType.ResultsView));

        public static readonly DependencyProperty DataTemplateSourceProperty =
            DependencyProperty.Register("DataTemplateSource", typeof(FrameworkElement), typeof(MaximizableContentControl), new PropertyMetadata(null));

        static MaximizableContentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaximizableContentControl), new FrameworkPropertyMetadata(typeof(MaximizableContentControl)));
        }

        public ContentType PanelContentType
        {
            get { return (ContentType)GetValue(PanelContentTypeProperty); }
            set { SetValue(PanelContentTypeProperty, value); }
        }

        public FrameworkElement DataTemplateSource
        {
            get { return (FrameworkElement)GetValue(DataTemplateSourceProperty); }
            set { SetValue(DataTemplateSourceProperty, value); }
        }
    }
}
