/*
 * Extends the wizard with a type that decides which groups of pages the user may reach. A change
 * to SuperWizardType reaches WizardTypeChanged through a descriptor hook set in the constructor.
 * It then runs SetCanBeNavigated, which hides sections, turns off CanBeNavigatedTo on pages of
 * excluded categories and loads a localized title. InitNavigationLinks lets the base class build
 * one link per page, then sorts those links by category into welcome, design and layout
 * collections, so each section can bind its own list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using ManagedLocale;

namespace ManagedGui
{
  public class SuperWizard : Wizard
  {
    /// <summary>
    /// Defaults to None, which runs no handler; only a later change to another value reaches
    /// SetCanBeNavigated.
    /// </summary>
    public static readonly DependencyProperty SuperWizardTypeProperty;
    public static readonly DependencyProperty SuperWizardTitleProperty;
    /// <summary>
    /// These lists are filled only by InitNavigationLinks and exposed through getter-only
    /// properties, so bindings always see the same collection instances.
    /// </summary>
    protected readonly ObservableCollection<NavigationLink> mDesignLinks;
    protected readonly ObservableCollection<NavigationLink> mLayoutLinks;
    protected readonly ObservableCollection<NavigationLink> mWelcomeLinks;
    /// <summary>
    /// All three section flags default to true; SetCanBeNavigated clears them, and only its Session
    /// case sets them back to true.
    /// </summary>
    public static readonly DependencyProperty ShowDesignSectionProperty;
    public static readonly DependencyProperty ShowLayoutSectionProperty;
    public static readonly DependencyProperty ShowWelcomeSectionProperty;

    public SuperWizard()
    {
      mDesignLinks = new ObservableCollection<NavigationLink>();
      mLayoutLinks = new ObservableCollection<NavigationLink>();
      mWelcomeLinks = new ObservableCollection<NavigationLink>();
      // The type property is registered without a change callback, so this per-instance hook is
      // what routes each change to WizardTypeChanged; if no descriptor is returned, type changes
      // go unobserved.
      DependencyPropertyDescriptor d = DependencyPropertyDescriptor.FromProperty(SuperWizardTypeProperty,
        typeof (SuperWizard));
      if (d != null)
        d.AddValueChanged(this, WizardTypeChanged);
    }

    [Bindable(true), Category("Appearance")]
    public WizardType SuperWizardType
    {
      get { return (WizardType) GetValue(SuperWizardTypeProperty); }
      set { SetValue(SuperWizardTypeProperty, value); }
    }

    [Bindable(true), Category("Appearance")]
    public string SuperWizardTitle
    {
      get { return (string) GetValue(SuperWizardTitleProperty); }
      set { SetValue(SuperWizardTitleProperty, value); }
    }

    static SuperWizard()
    {
      SuperWizardTypeProperty = DependencyProperty.Register("SuperWizardType", typeof (WizardType),
        typeof (SuperWizard), new UIPropertyMetadata(WizardType.None));
      SuperWizardTitleProperty = DependencyProperty.Register("SuperWizardTitle", typeof (string), typeof (SuperWizard),
        new UIPropertyMetadata(string.Empty));

      ShowDesignSectionProperty = DependencyProperty.Register("ShowDesignSection", typeof (bool), typeof (SuperWizard),
        new UIPropertyMetadata(true));
      ShowLayoutSectionProperty = DependencyProperty.Register("ShowLayoutSection", typeof (bool), typeof (SuperWizard),
        new UIPropertyMetadata(true));
      ShowWelcomeSectionProperty = DependencyProperty.Register("ShowWelcomeSection", typeof (bool), typeof (SuperWizard),
        new UIPropertyMetadata(true));
    }

    public ObservableCollection<NavigationLink> WelcomeLinks
    {
      get { return mWelcomeLinks; }
    }

    public ObservableCollection<NavigationLink> DesignLinks
    {
      get { return mDesignLinks; }
    }

    public ObservableCollection<NavigationLink> LayoutLinks
    {
      get { return mLayoutLinks; }
    }

    /// <summary>
    /// Any value outside the three cases throws, including a change back to None from another type.
    /// The Design and Layout cases only switch flags off, so pages outside the excluded categories
    /// keep whatever CanBeNavigatedTo they already had; only Session sets every page reachable.
    /// </summary>
    private void SetCanBeNavigated(WizardType e)
    {
      switch (e)
      {
        case WizardType.Session:
          ShowDesignSection = ShowLayoutSection = ShowWelcomeSection = true;
          foreach (WizardPage page in Items)
            page.CanBeNavigatedTo = true;
          SuperWizardTitle = Locale.LoadString("Session setup wizard");
          break;
        case WizardType.Design:
          ShowWelcomeSection = false;
          foreach (WizardPage page in Items)
            if (page.LinkCategory == LinkCategory.Welcome)
              page.CanBeNavigatedTo = false;
          SuperWizardTitle = Locale.LoadString("Design wizard");
          break;
        case WizardType.Layout:
          // For example, with one Welcome, one Design and one Layout page, only the Layout page is
          // left with its current flag; the other two become unreachable.
          ShowWelcomeSection = ShowDesignSection = false;
          foreach (WizardPage page in Items)
            if (page.LinkCategory == LinkCategory.Welcome || page.LinkCategory == LinkCategory.Design)
              page.CanBeNavigatedTo = false;
          SuperWizardTitle = Locale.LoadString("Layout wizard");
          break;
        default:
          throw new ArgumentOutOfRangeException("Illegal wizard type!");
      }
    }

    /// <summary>
    /// The base call must come first because it creates the links sorted here. Links with category
    /// None join no section, and a category outside the four known values throws.
    /// </summary>
    protected override void InitNavigationLinks()
    {
      base.InitNavigationLinks();
      foreach (NavigationLink link in mNavigationLinks)
      {
        switch (link.LinkCategory)
        {
          case LinkCategory.Welcome:
            mWelcomeLinks.Add(link);
            break;
          case LinkCategory.Design:
            mDesignLinks.Add(link);
            break;
          case LinkCategory.Layout:
            mLayoutLinks.Add(link);
            break;
          case LinkCategory.None:
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    [Bindable(true), Category("Appearance")]
    public bool ShowWelcomeSection
    {
      get { return (bool) GetValue(ShowWelcomeSectionProperty); }
      set { SetValue(ShowWelcomeSectionProperty, value); }
    }

    [Bindable(true), Category("Appearance")]
    public bool ShowDesignSection
    {
      get { return (bool) GetValue(ShowDesignSectionProperty); }
      set { SetValue(ShowDesignSectionProperty, value); }
    }

    [Bindable(true), Category("Appearance")]
    public bool ShowLayoutSection
    {
      get { return (bool) GetValue(ShowLayoutSectionProperty); }
      set { SetValue(ShowLayoutSectionProperty, value); }
    }

    /// <summary>
    /// Reads the property itself, because the event arguments carry no new value.
    /// </summary>
    private void WizardTypeChanged(object sender, EventArgs e)
    {
      SetCanBeNavigated(SuperWizardType);
    }

    public enum WizardType
    {
      None = 0,
      Session = 1,
      Design = 2,
      Layout = 3
    }
  } 
}
