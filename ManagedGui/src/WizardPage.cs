using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public delegate void ErrorChangedEventHandler(object sender);

    /// <summary>
    /// A page of the Wizard: whether it can be reached, how far Next and Previous jump from it,
    /// its error state, its link category, and the events raised when it is shown and left.
    /// </summary>
    public class WizardPage : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// A dependency property so pages can bind it. Each change raises both PropertyChanged and
        /// ErrorChanged through OnHasErrorsChanged.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(bool), typeof(WizardPage), new UIPropertyMetadata(false, OnHasErrorsChanged));

        public static readonly DependencyProperty LinkCategoryProperty =
            DependencyProperty.Register("LinkCategory", typeof(LinkCategory), typeof(WizardPage), new UIPropertyMetadata(LinkCategory.None));

        /// <summary>
        /// Bubbles from the page up through its ancestors in the element tree.
        /// </summary>
        public static readonly RoutedEvent PageCloseEvent = EventManager.RegisterRoutedEvent("PageClose", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WizardPage));

        private bool mCanBeNavigatedTo = true;
        private bool mCanNavigateNext = true;
        private bool mCanNavigatePrevious = true;
        private int mNextStepSize = 1;
        private int mPreviousStepSize = 1;

        public event PropertyChangedEventHandler PropertyChanged;

        public event ErrorChangedEventHandler ErrorChanged;

        public event RoutedEventHandler PageClose
        {
            add { AddHandler(PageCloseEvent, value); }
            remove { RemoveHandler(PageCloseEvent, value); }
        }

        public bool HasErrors
        {
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        public LinkCategory LinkCategory
        {
            get { return (LinkCategory)GetValue(LinkCategoryProperty); }
            set { SetValue(LinkCategoryProperty, value); }
        }

        public bool CanBeNavigatedTo
        {
            get { return mCanBeNavigatedTo; }
            set
            {
                // An unchanged value raises nothing here, while CanNavigateNext and
                // CanNavigatePrevious raise PropertyChanged on every set.
                if (value == mCanBeNavigatedTo)
                    return;
                mCanBeNavigatedTo = value;
                OnPropertyChanged("CanBeNavigatedTo");
            }
        }

        public bool CanNavigateNext
        {
            get { return mCanNavigateNext; }
            set
            {
                mCanNavigateNext = value;
                OnPropertyChanged("CanNavigateNext");
            }
        }

        public bool CanNavigatePrevious
        {
            get { return mCanNavigatePrevious; }
            set
            {
                mCanNavigatePrevious = value;
                OnPropertyChanged("CanNavigatePrevious");
            }
        }

        /// <summary>
        /// Raises no PropertyChanged and is not checked, so zero or a negative value is stored as
        /// given.
        /// </summary>
        public int NextStepSize
        {
            get { return mNextStepSize; }
            set { mNextStepSize = value; }
        }

        public int PreviousStepSize
        {
            get { return mPreviousStepSize; }
            set { mPreviousStepSize = value; }
        }

        /// <summary>
        /// Called by the Wizard when the page becomes the selected page.
        /// </summary>
        public virtual void OnPageShow()
        {
        }

        /// <summary>
        /// Called by the Wizard when another page is selected instead of this one.
        /// </summary>
        public virtual void OnPageClose()
        {
            // An override that does not call this base method stops PageClose from being raised.
            RaiseEvent(new RoutedEventArgs(PageCloseEvent, this));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// WPF calls this only when the effective value changes, so ErrorChanged fires once per
        /// change, after PropertyChanged.
        /// </summary>
        private static void OnHasErrorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var page = (WizardPage)d;
            page.OnPropertyChanged("HasErrors");
            if (page.ErrorChanged != null)
                page.ErrorChanged(page);
        }
    }
}
