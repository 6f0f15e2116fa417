/*
 * Wraps a wizard page as a link view model. NavigateCommand makes that page the wizard's selected
 * item. The command is enabled only while the link is not current and the page reports it can be
 * navigated to. IsCurrentPage is computed once at construction and afterwards changes only through
 * its setter, which raises change notification.
 */
using System.Windows.Input;
using ManagedGui.MvvmFoundation;

namespace ManagedGui
{
    public class NavigationLink : ViewModels.ViewModelBase
    {
        public LinkCategory LinkCategory { get { return _wizardPage.LinkCategory; } }

        #region bidning to wizard page

        public ICommand NavigateCommand
        {
            get
            {
                // Created lazily on first access and reused, so every binding shares one command
                // instance.
                if (_navigateCommand == null)
                {
                    _navigateCommand = new RelayCommand(
                        NavigateToPage, CanNavigateToPage );
                }
                return _navigateCommand;
            }
        }

        // Navigates to the page represented by this link.
        private void NavigateToPage()
        {
            _workspace.SelectedItem = _wizardPage;
        }

        // Returns a value indicating whether the NavigateCommand can execute.
        private bool CanNavigateToPage()
        {
            // Do not allow the user to navigate to the same page more than once in a row.
            return (!IsCurrentPage) && _wizardPage.CanBeNavigatedTo;
        }

        public NavigationLink(WizardPage page, Wizard wizard)
        {
            _wizardPage = page;
            _workspace = wizard;

            // A selected item that is not a WizardPage casts to null, so the link starts as not
            // current.
            IsCurrentPage = (_workspace.SelectedItem as WizardPage) == _wizardPage;
        }

        #region Fields

        bool _isCurrentPage;
        RelayCommand _navigateCommand;

        readonly WizardPage _wizardPage;
        readonly Wizard _workspace;

        #endregion // Fields

        public bool IsCurrentPage
        {
            get
            {
                return _isCurrentPage;
            }
            set
            {
                _isCurrentPage = value;
                // Notification is raised on every assignment, even when the value does not change.
                OnPropertyChanged("IsCurrentPage");
            }
        }

        public WizardPage WizardPage
        {
            get { return _wizardPage; }
        }

        #endregion
    }
}
