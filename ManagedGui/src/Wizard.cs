/*
 * Provides a page-by-page wizard as a selector whose items are WizardPage objects, shown one at a
 * time. On initialization it computes how far Previous and Next must jump to skip pages that
 * cannot be navigated to, selects the first page, listens to each page's property changes and
 * builds one navigation link per page. Template buttons raise bubbling routed events, and Next and
 * Previous then move SelectedIndex by the current page's step size. A selection change closes the
 * old page, shows the new one and marks the matching link as current.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ManagedGui
{
    /// <summary>
    /// The template may supply any of these four buttons; OnApplyTemplate hooks those it finds and
    /// ignores any that are missing.
    /// </summary>
    [TemplatePart(Name = PART_Next, Type = typeof(ButtonBase))]
    [TemplatePart(Name = PART_Finish, Type = typeof(ButtonBase))]
    [TemplatePart(Name = PART_Previous, Type = typeof(ButtonBase))]
    [TemplatePart(Name = PART_Cancel, Type = typeof(ButtonBase))]
    public class Wizard : Selector
    {
        private const string PART_Cancel = "PART_Cancel";
        private const string PART_Finish = "PART_Finish";
        private const string PART_Next = "PART_Next";
        private const string PART_Previous = "PART_Previous";

        protected readonly ObservableCollection<NavigationLink> mNavigationLinks;

        /// <summary>
        /// All these events bubble, so an ancestor element can handle the wizard's button clicks
        /// without a direct reference to it.
        /// </summary>
        public static readonly RoutedEvent CancelClickEvent = EventManager.RegisterRoutedEvent("CancelClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Wizard));
        public static readonly RoutedEvent FinishClickEvent = EventManager.RegisterRoutedEvent("FinishClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Wizard));
        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Wizard));
        public static readonly RoutedEvent NextClickEvent = EventManager.RegisterRoutedEvent("NextClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Wizard));
        public static readonly RoutedEvent PreviousClickEvent = EventManager.RegisterRoutedEvent("PreviousClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Wizard));

        /// <summary>
        /// Set through this key by the internal HasErrors setter whenever a page reports a change
        /// to its own HasErrors.
        /// </summary>
        public static readonly DependencyPropertyKey HasErrorsPropertyKey = DependencyProperty.RegisterReadOnly("HasErrors", typeof (bool), typeof (Wizard), new UIPropertyMetadata(false));


        static Wizard()
        {
            // Default style lookup is keyed by the Wizard type; derived types that do not override
            // this metadata, such as SuperWizard, resolve the same default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (Wizard), new FrameworkPropertyMetadata(typeof (Wizard)));
        }

        public Wizard()
        {
            mNavigationLinks = new ObservableCollection<NavigationLink>();
        }

        public ObservableCollection<NavigationLink> NavigationLinks
        {
            get { return mNavigationLinks; }
        }

        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }

        public event RoutedEventHandler CancelClick
        {
            add { AddHandler(CancelClickEvent, value); }
            remove { RemoveHandler(CancelClickEvent, value); }
        }

        public event RoutedEventHandler PreviousClick
        {
            add { AddHandler(PreviousClickEvent, value); }
            remove { RemoveHandler(PreviousClickEvent, value); }
        }

        public event RoutedEventHandler NextClick
        {
            add { AddHandler(NextClickEvent, value); }
            remove { RemoveHandler(NextClickEvent, value); }
        }

        public event RoutedEventHandler FinishClick
        {
            add { AddHandler(FinishClickEvent, value); }
            remove { RemoveHandler(FinishClickEvent, value); }
        }

        /// <summary>
        /// For each page, counts the steps to the nearest page with CanBeNavigatedTo set, backward
        /// into PreviousStepSize and forward into NextStepSize. Each count starts at 1 and adds 1
        /// per skipped page. Example with four pages where pages 1 and 2 cannot be navigated to:
        /// page 0 skips 1 and 2 and finds 3, so its NextStepSize is 3, and page 3 gets
        /// PreviousStepSize 3. A direction with no reachable page is disabled. Every item must be a
        /// WizardPage, since each one is cast.
        /// </summary>
        private void CalculateStepWizardRelatedProperties()
        {
            // A single page gets no flags here; OnSelectionChanged disables its Next when it is
            // selected, and its Previous as the first page.
            if(Items.Count == 1)
                return;
            // initial setting:
            foreach (WizardPage page in Items)
            {
                page.PreviousStepSize = page.NextStepSize = 1;
                page.CanNavigatePrevious = page.CanNavigateNext = true;
            }

            for (int i = 0; i < Items.Count; i++)
            {
                var page = Items[i] as WizardPage;
                bool found;
                // The first page has no earlier neighbour, so its Previous is disabled here.
                if (i > 0)
                {
                    found = false;
                    for (int j = i - 1; j >= 0; j--)
                    {
                        var candidatePage = Items[j] as WizardPage;
                        if(candidatePage.CanBeNavigatedTo)
                        {
                            found = true;
                            break;
                        }
                        page.PreviousStepSize += 1; 
                    }
                    if (!found)
                        page.CanNavigatePrevious = false;
                }
                else
                    page.CanNavigatePrevious = false;
                // The last page has no later neighbour, so its Next is disabled and the forward
                // search is skipped.
                if (!(i < Items.Count - 1))
                {
                    page.CanNavigateNext = false;
                    continue;
                }
                found = false;
                for (int j = i + 1; j < Items.Count; j++)
                {
                    var candidatePage = Items[j] as WizardPage;
                    if (candidatePage.CanBeNavigatedTo)
                    {
                        found = true;
                        break;
                    }
                    page.NextStepSize += 1; 
                }
                if (!found)
                    page.CanNavigateNext = false;
            }
        }

        /// <summary>
        /// Stops at the first page with errors; returns false when no page has errors, including
        /// when there are no pages.
        /// </summary>
        private bool IsAnyOfThePagesInErrorState()
        {
            foreach(WizardPage page in Items)
            {
                if (page.HasErrors)
                    return true;
            }
            return false;
        }
        
        [Bindable(true), Category("Appearance")]
        public bool HasErrors
        {
            get { return (bool) GetValue(HasErrorsPropertyKey.DependencyProperty); }
            internal set { SetValue(HasErrorsPropertyKey, value); }
        }

        /// <summary>
        /// Adds one link per page in item order; SuperWizard relies on the links existing once this
        /// base call returns.
        /// </summary>
        protected virtual void InitNavigationLinks()
        {
            foreach (WizardPage page in Items)
                mNavigationLinks.Add(new NavigationLink(page, this));
        }

        /// <summary>
        /// Step sizes are computed before the first page is selected, and page listeners are
        /// attached before the links are built. Pages added after this point get no listener or
        /// link from this method.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            CalculateStepWizardRelatedProperties();
            if(Items.Count > 0)
                SelectedIndex = 0;
            foreach(WizardPage page in Items)
                page.PropertyChanged += Page_PropertyChanged;
            InitNavigationLinks();
        }

        /// <summary>
        /// A CanBeNavigatedTo change recomputes step sizes for every page; a HasErrors change
        /// rescans all pages, so the wizard stays in error while any page is.
        /// </summary>
        private void Page_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "CanBeNavigatedTo")
                CalculateStepWizardRelatedProperties();
            else if(e.PropertyName =="HasErrors")
            {
                HasErrors = IsAnyOfThePagesInErrorState();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ButtonBase button = GetTemplateChild(PART_Finish) as ButtonBase;
            if (null != button)
                button.Click += OnFinishedClicked;
            button = GetTemplateChild(PART_Next) as ButtonBase;
            if (null != button)
                button.Click += OnNextClicked;
            button = GetTemplateChild(PART_Previous) as ButtonBase;
            if (null != button)
                button.Click += OnPreviousClicked;
            button = GetTemplateChild(PART_Cancel) as ButtonBase;
            if (null != button)
                button.Click += OnCancelClicked;
        }

        /// <summary>
        /// Items that are not WizardPage get a new WizardPage as their container; a WizardPage item
        /// serves as its own container.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WizardPage();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is WizardPage;
        }

        /// <summary>
        /// Page close and show run only when exactly one page was added and it differs from the one
        /// removed. The first page always loses Previous and the last loses Next, whatever the step
        /// computation set, and a lone page loses both.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            WizardPage currentPage = (e.AddedItems.Count == 1) ? (WizardPage)e.AddedItems[0] : null;
            WizardPage oldPage = (e.RemovedItems.Count == 1) ? (WizardPage)e.RemovedItems[0] : null;

            if (currentPage != null && oldPage != currentPage)
            {
                if(null != oldPage)
                    oldPage.OnPageClose();
                if (SelectedIndex == 0)
                {
                    currentPage.CanNavigatePrevious = false;
                    if(Items.Count == 1)
                        currentPage.CanNavigateNext = false;
                }
                else if (SelectedIndex == Items.Count - 1) 
                  currentPage.CanNavigateNext = false;
                currentPage.OnPageShow();
            }
            // Marks only the link of the selected page as current; a change that adds no single
            // page leaves the links as they are.
            if(currentPage != null)
            {
                foreach (NavigationLink link in mNavigationLinks)
                    link.IsCurrentPage = SelectedItem == link.WizardPage;
            }
        }

        protected virtual void OnFinishedClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(FinishClickEvent, this));
        }

        /// <summary>
        /// NextClick handlers run before the move, and the index moves afterwards whether or not
        /// they mark it handled; for example, NextStepSize 3 at index 0 selects index 3.
        /// </summary>
        protected virtual void OnNextClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(NextClickEvent, this));
            int increment = ((WizardPage)SelectedItem).NextStepSize;
            SelectedIndex += increment;
        }
        
        /// <summary>
        /// Mirrors Next, moving back by PreviousStepSize; for example, 3 at index 3 selects index
        /// 0.
        /// </summary>
        protected virtual void OnPreviousClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(PreviousClickEvent, this));
            int increment = ((WizardPage)SelectedItem).PreviousStepSize;
            SelectedIndex -= increment;
        }

        protected virtual void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(CancelClickEvent, this));
        }

        protected virtual void OnHelpClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(HelpClickEvent, this));
        }
    } 
}
