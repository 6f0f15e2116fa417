/*
 * Picks the data template for content shown inside a MaximizableContentControl by going from the
 * container to its templated parent, reading that control's panel content type and looking up a
 * named template resource on the control's DataTemplateSource. The results view takes its template
 * from a ManagedGuiRoot, while the main and layout views take theirs from a MountingModelArea. A
 * missing item, container, parent or source of the expected type returns null, and an unlisted
 * content type throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public class MaximizableRootTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            var frameworkElement = container as FrameworkElement;
            if (frameworkElement == null)
            {
                return null;
            }

            // TemplatedParent is set only when the container was created by a control template, so
            // this works only when the presenter is inside MaximizableContentControl's own
            // template.
            var contentControl = frameworkElement.TemplatedParent as MaximizableContentControl;
            if (contentControl == null)
            {
                return null;
            }

            switch (contentControl.PanelContentType)
            {
                case MaximizableContentControl.ContentType.ResultsView:
                    var managedGuiRoot = contentControl.DataTemplateSource as ManagedGuiRoot;
                    if (managedGuiRoot == null)
                    {
                        return null;
                    }

                    // FindResource searches upward from the source element and throws if the key
                    // is not found; the cast yields null only when the found resource is not a
                    // DataTemplate.
                    return managedGuiRoot.FindResource("ResultsViewTemplate") as DataTemplate;

                case MaximizableContentControl.ContentType.MainView:
                    var mountingModelArea = contentControl.DataTemplateSource as MountingModelArea;
                    if (mountingModelArea == null)
                    {
                        return null;
                    }

                    return mountingModelArea.FindResource("DefaultMainViewTemplate") as DataTemplate;

                case MaximizableContentControl.ContentType.LayoutView:
                    var mountingModelArea1 = contentControl.DataTemplateSource as MountingModelArea;
                    if (mountingModelArea1 == null)
                    {
                        return null;
                    }

                    return mountingModelArea1.FindResource("DefaultLayoutViewTemplate") as DataTemplate;

                default:
                    // Reached only if a new ContentType value is added without a matching case
                    // here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
