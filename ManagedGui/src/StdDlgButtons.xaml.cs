/*
 * Reusable OK and Cancel button pair for dialogs. It stores button text keys, Cancel visibility
 * and enabled flags as dependency properties, so they can be set or bound in XAML. Clicking OK
 * finds the enclosing Window and sets DialogResult to true. Callers can detach that behaviour with
 * ClearOkBtnClickEvent and reach both buttons through OkBtn and CancelBtn to attach their own
 * handlers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for StdDlgButtons.xaml
    /// </summary>
    public partial class StdDlgButtons : UserControl
    {
        /// <summary>
        /// The default "OkayButton" applies until a caller sets another string; the Cancel key
        /// below defaults to "CancelButton" in the same way.
        /// </summary>
        public static readonly DependencyProperty OkBtnTextKeyProperty =
            DependencyProperty.Register("OkBtnTextKey", typeof(string), typeof(StdDlgButtons), new PropertyMetadata("OkayButton"));

        public static readonly DependencyProperty CancelBtnTextKeyProperty =
            DependencyProperty.Register("CancelBtnTextKey", typeof(string), typeof(StdDlgButtons), new PropertyMetadata("CancelButton"));

        /// <summary>
        /// Typed as Visibility rather than bool, so a caller can choose Hidden, which keeps the
        /// layout space, or Collapsed, which removes it.
        /// </summary>
        public static readonly DependencyProperty CancelButtonVisibilityProperty =
            DependencyProperty.Register("CancelButtonVisibility", typeof(Visibility), typeof(StdDlgButtons), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsOkBtnEnabledProperty =
            DependencyProperty.Register("IsOkBtnEnabled", typeof(bool), typeof(StdDlgButtons), new PropertyMetadata(true));

        public static readonly DependencyProperty IsCancelBtnEnabledProperty =
            DependencyProperty.Register("IsCancelBtnEnabled", typeof(bool), typeof(StdDlgButtons), new PropertyMetadata(true));

        public StdDlgButtons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks up the parent chain to the nearest Window; if none is found, the click does
        /// nothing. Setting DialogResult closes a window opened with ShowDialog, and WPF throws
        /// InvalidOperationException if the window was shown any other way.
        /// </summary>
        void mOkBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Window w = ManagedCore.Utility.TryFindParent<System.Windows.Window>(this);

            if (w != null)
                w.DialogResult = true;
        }

        /// <summary>
        /// Category and Description are read by the designer's property grid to group and describe
        /// the property.
        /// </summary>
        [Category("Common Properties"), Description("Override text of OK Button")]
        public string OkBtnTextKey
        {
            get { return (string)GetValue(OkBtnTextKeyProperty); }
            set { SetValue(OkBtnTextKeyProperty, value); }
        }

        [Category("Common Properties"), Description("Override text of Cancel Button")]
        public string CancelBtnTextKey
        {
            get { return (string)GetValue(CancelBtnTextKeyProperty); }
            set { SetValue(CancelBtnTextKeyProperty, value); }
        }

        [Category("Common Properties"), Description("Show the Cancel button")]
        public Visibility CancelButtonVisibility
        {
            get { return (Visibility)GetValue(CancelButtonVisibilityProperty); }
            set { SetValue(CancelButtonVisibilityProperty, value); }
        }

        [Category("Common Properties")]
        public bool IsOkBtnEnabled
        {
            get { return (bool)GetValue(IsOkBtnEnabledProperty); }
            set { SetValue(IsOkBtnEnabledProperty, value); }
        }

        [Category("Common Properties")]
        public bool IsCancelBtnEnabled
        {
            get { return (bool)GetValue(IsCancelBtnEnabledProperty); }
            set { SetValue(IsCancelBtnEnabledProperty, value); }
        }

        public Button OkBtn
        {
            get { return this.mOkBtn; }
        }

        /// <summary>
        /// After this call, OK no longer sets DialogResult; removing a handler that is not attached
        /// has no effect, so repeated calls are harmless.
        /// </summary>
        public void ClearOkBtnClickEvent()
        {
            this.mOkBtn.Click -= mOkBtn_Click;
        }

        public Button CancelBtn
        {
            get { return this.mCancelBtn; }
        }
    }
}
