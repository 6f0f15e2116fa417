/*
 * Scroll viewer that does nothing on mouse down, left-button down, mouse up and mouse move. Each
 * override is empty and never calls the base, so ScrollViewer's own handling of these events does
 * not run.
 */
#region Using directives

using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace ManagedGui
{
    /// <summary>
    /// A ScrollViewer that ignores mouse down, up and move input.
    /// </summary>
    public class EventlessScrollViewer : ScrollViewer
    {
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
        }
    }
}
