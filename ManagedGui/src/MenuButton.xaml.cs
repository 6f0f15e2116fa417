/*
 * Makes a button whose template holds a command part and a drop-down part that opens the context
 * menu below the button. OnLoaded sizes the menu, stops the usual right-click opening and hooks
 * the two inner buttons found by name. A drop-down click sets isClicked, so the next Click on this
 * button is swallowed once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ManagedGui {
    /// <summary>
    /// Interaction logic for MenuButton.xaml
    /// </summary>
    public partial class MenuButton : Button {
        public MenuButton() {
            InitializeComponent();

            Click += MenuButton_Click;
        }

        private bool isClicked;

        /// <summary>
        /// After a drop-down click, the next Click is marked handled and the flag is cleared, so
        /// opening the menu is not also reported as a plain click.
        /// </summary>
        private void MenuButton_Click(object sender, RoutedEventArgs e) {
            if (this.isClicked) {
                e.Handled = true;
                isClicked = false;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            if (ContextMenu != null) {
                // The menu is at least as wide as the button's width at load time.
                ContextMenu.MinWidth = ActualWidth;
                // Cancels right-click opening, so the menu opens only through OpenContextMenu.
                ContextMenuOpening += MenuButton_ContextMenuOpening;

                DependencyObject childControl = VisualTreeHelper.GetChild(this, 0);
                Button dropDownButton = LogicalTreeHelper.FindLogicalNode(childControl, "DropDownButton") as Button;
                dropDownButton.Click += dropDownButton_Click;
                // Press mode raises Click on mouse down, so the menu opens as soon as the
                // drop-down is pressed.
                dropDownButton.ClickMode = ClickMode.Press;

                Button btnMenu = LogicalTreeHelper.FindLogicalNode(childControl, "btnMenu") as Button;
                btnMenu.Click += btnMenu_Click;
            }
        }

        private void dropDownButton_Click(object sender, RoutedEventArgs e) {
            this.isClicked = true;
            OpenContextMenu();
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e) {
            // The command part runs Command with a null parameter.
            if (Command != null) {
                Command.Execute(null);
            }
        }

        private void MenuButton_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            ContextMenu.IsOpen = false;
            e.Handled = true;
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            OpenContextMenu();
        }

        private void OpenContextMenu() {
            if (ContextMenu != null) {
                // Placement is set on the menu and through ContextMenuService, so both report
                // Bottom relative to this button.
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                ContextMenuService.SetPlacement(this, PlacementMode.Bottom);
                ContextMenu.IsOpen = true;
            }
        }
    }
}
