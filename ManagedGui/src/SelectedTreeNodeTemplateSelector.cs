/*
 * Chooses the DataTemplate for the selected tree node according to the runtime type of its view
 * model. Templates are looked up by key through the container's resources. A null item means the
 * sky-shade step, and an unrecognised type logs a message and throws.
 */
namespace ManagedGui
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using ManagedGui.ViewModels.Inverters;

    public class SelectedTreeNodeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // FindResource needs a FrameworkElement. For any other container, no template is
            // returned.
            FrameworkElement element = container as FrameworkElement;

            if (element == null)
            {
                return null;
            }

            if (item == null)
            {
                // FindResource walks up the element's resource tree and throws if the key is
                // missing. The as cast yields null if the resource is not a DataTemplate.
                return element.FindResource("SkyShadeStepTemplate") as DataTemplate;
            }

            // The checks run in order, so an item matching several types gets the first template.
            // Any new node view model type needs its own branch here, or it reaches the throw
            // below.
            if (item is PvInverterViewModel)
            {
                return element.FindResource("PvInverterTemplate") as DataTemplate;
            }

            if (item is PvInverterDcConnectionViewModel)
            {
                return element.FindResource("DcConnectionTemplate") as DataTemplate;
            }

            if (item is PvStringViewModel)
            {
                return element.FindResource("PvStringTemplate") as DataTemplate;
            }
            else
            {
                ManagedCore.Logger.WriteLine("Called SelectTemplate for invalid type:");
                throw new ApplicationException();
            }
        }
    }
}
