/*
 * A data template selector that returns SelectedSuperWizardTemplate for SuperWizard items and
 * SelectedWizardTemplate for Wizard items, each found as a resource from the container.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public class SelectedLinkTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (null == item)
                return null;
            FrameworkElement frameworkElement = container as FrameworkElement;
            // SuperWizard is tested first, so an item that is both types gets the super wizard
            // template.
            if (item is SuperWizard)
                return frameworkElement.FindResource("SelectedSuperWizardTemplate") as DataTemplate;
            else if (item is Wizard)
                return frameworkElement.FindResource("SelectedWizardTemplate") as DataTemplate;
            // A null item gets no template; any other unexpected type is logged and raises
            // ApplicationException.
            ManagedCore.Logger.WriteLine("ERROR: Unexpected value in SelectedLinkTemplateSelector.SelectTemplate");
            throw new ApplicationException();
        }

    }
}
