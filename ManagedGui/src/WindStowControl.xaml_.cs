/*
 * A ListView that scrolls the newly selected item into view on every selection change. At
 * construction it also merges a resource dictionary, loaded from a relative component path, into
 * its own resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public class ExtendedListView : ListView
    {
        public ExtendedListView()
        {
            SelectionChanged += ExtendedListView_SelectionChanged;

            String xamlBaseLocation = "components/views/wind/windstowcontrol.xaml";
            // The cast yields null if the loaded root is not a ResourceDictionary.
            ResourceDictionary localDictionary = System.Windows.Application.LoadComponent(new System.Uri(xamlBaseLocation, System.UriKind.Relative)) as ResourceDictionary;
            this.Resources.MergedDictionaries.Add(localDictionary);
        }

        void ExtendedListView_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            Object item = this.SelectedItem;
            // SelectedItem is null when the selection is cleared, and then there is nothing to
            // scroll to.
            if (item != null)
            {
                this.ScrollIntoView(item);
            }
        }
    }
}
