// Stands in for WizardControl, WizardPage and WizardPageSelectionChangeEventArgs of
// Syncfusion.Tools.WPF (Syncfusion.Windows.Tools.Controls): a wizard that shows one of its pages
// at a time with Back, Next, Finish and Cancel buttons (Themes/Generic.xaml); Finish raises the
// Finish event, then Finish and Cancel close the window. Only the members
// ManagedGui uses.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Syncfusion.Windows.Tools.Controls
{
    [TemplatePart(Name = "PART_Back", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Next", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Finish", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Cancel", Type = typeof(ButtonBase))]
    public class WizardControl : ItemsControl
    {
        public static readonly DependencyProperty SelectedWizardPageProperty = DependencyProperty.Register("SelectedWizardPage", typeof(WizardPage), typeof(WizardControl),
            new PropertyMetadata(null, (d, e) => ((WizardControl)d).OnSelectedWizardPageChanged()));

        public static readonly DependencyProperty NextTextProperty = DependencyProperty.Register("NextText", typeof(string), typeof(WizardControl),
            new PropertyMetadata("Next >"));

        public static readonly RoutedEvent SelectedPageChangedEvent = EventManager.RegisterRoutedEvent("SelectedPageChanged", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(WizardControl));

        public static readonly RoutedEvent FinishEvent = EventManager.RegisterRoutedEvent("Finish", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(WizardControl));

        ButtonBase back, next, finish;

        static WizardControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardControl), new FrameworkPropertyMetadata(typeof(WizardControl)));
        }

        /// <summary>Raised after another page is shown.</summary>
        public event RoutedEventHandler SelectedPageChanged
        {
            add { AddHandler(SelectedPageChangedEvent, value); }
            remove { RemoveHandler(SelectedPageChangedEvent, value); }
        }

        /// <summary>Raised when Finish is clicked, before the window is closed.</summary>
        public event RoutedEventHandler Finish
        {
            add { AddHandler(FinishEvent, value); }
            remove { RemoveHandler(FinishEvent, value); }
        }

        /// <summary>Raised before Back or Next shows another page; setting Cancel keeps the current page.</summary>
        public event EventHandler<WizardPageSelectionChangeEventArgs> SelectedPageChanging;

        public WizardPage SelectedWizardPage
        {
            get { return (WizardPage)GetValue(SelectedWizardPageProperty); }
            set { SetValue(SelectedWizardPageProperty, value); }
        }

        /// <summary>The text of the Next button.</summary>
        public string NextText
        {
            get { return (string)GetValue(NextTextProperty); }
            set { SetValue(NextTextProperty, value); }
        }

        public void MoveNext()
        {
            MoveBy(1);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            back = GetTemplateChild("PART_Back") as ButtonBase;
            next = GetTemplateChild("PART_Next") as ButtonBase;
            finish = GetTemplateChild("PART_Finish") as ButtonBase;
            var cancel = GetTemplateChild("PART_Cancel") as ButtonBase;
            if (back != null)
                back.Click += (s, e) => MoveBy(-1);
            if (next != null)
                next.Click += (s, e) => MoveNext();
            if (finish != null)
                finish.Click += (s, e) => { RaiseEvent(new RoutedEventArgs(FinishEvent, this)); CloseWindow(); };
            if (cancel != null)
                cancel.Click += (s, e) => CloseWindow();
            UpdateButtons();
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (SelectedWizardPage == null || !Items.Contains(SelectedWizardPage))
                SelectedWizardPage = Items.Count > 0 ? Items[0] as WizardPage : null;
            UpdateButtons();
        }

        void MoveBy(int step)
        {
            int index = Items.IndexOf(SelectedWizardPage) + step;
            if (index < 0 || index >= Items.Count)
                return;
            var args = new WizardPageSelectionChangeEventArgs(SelectedWizardPage, (WizardPage)Items[index]);
            if (SelectedPageChanging != null)
                SelectedPageChanging(this, args);
            if (!args.Cancel)
                SelectedWizardPage = args.NewPage;
        }

        void OnSelectedWizardPageChanged()
        {
            UpdateButtons();
            RaiseEvent(new RoutedEventArgs(SelectedPageChangedEvent, this));
        }

        void UpdateButtons()
        {
            int index = Items.IndexOf(SelectedWizardPage);
            if (back != null)
                back.IsEnabled = index > 0;
            if (next != null)
                next.IsEnabled = index >= 0 && index < Items.Count - 1;
            if (finish != null)
                finish.IsEnabled = index == Items.Count - 1;
        }

        void CloseWindow()
        {
            Window window = Window.GetWindow(this);
            // A Finish handler that set DialogResult has closed the window already.
            if (window != null && window.IsVisible)
                window.Close();
        }
    }

    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(WizardPage));

        /// <summary>Shown above the page by the wizard.</summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }

    public class WizardPageSelectionChangeEventArgs : CancelEventArgs
    {
        public WizardPageSelectionChangeEventArgs(WizardPage oldPage, WizardPage newPage)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        public WizardPage OldPage { get; private set; }

        public WizardPage NewPage { get; private set; }
    }
}
