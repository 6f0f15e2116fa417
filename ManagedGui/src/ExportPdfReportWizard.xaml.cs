/*
 * Code-behind for a multi-page PDF report export wizard whose state lives in an
 * ExportPdfReportViewModel read from DataContext. The page-changing handler guards certain forward
 * moves: it blocks leaving the designs page with no design selected, blocks invalid client or
 * creator names, and, when leaving the client page, proposes a report path that does not yet
 * exist. The page-changed handler skips the designs page when there is only one design, runs the
 * export once the generating page appears, moves on to the success or failure page and relabels
 * the Next button. Click handlers let the user change the output path, choose a logo and open the
 * finished report.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ManagedCore;
using ManagedGui.ViewModels;
using Syncfusion.Windows.Tools.Controls;

namespace ManagedGui
{
    public partial class ExportPdfReportWizard : Dialog
    {
        #region Constructor - Destructor

        public ExportPdfReportWizard()
        {
            InitializeComponent();
            // Changed runs after a page switch and Changing runs before it, where setting e.Cancel
            // keeps the wizard on the old page.
            mWizardControl.SelectedPageChanged += new RoutedEventHandler(mWizardControl_SelectedPageChanged);
            mWizardControl.SelectedPageChanging += new EventHandler<WizardPageSelectionChangeEventArgs>(mWizardControl_SelectedPageChanging);
        }
        #endregion

        #region Private Functions

        void mWizardControl_SelectedPageChanging(object sender, WizardPageSelectionChangeEventArgs e)
        {
            // Each check below matches one exact old-to-new page pair, so moving backwards between
            // these pages is never blocked.
            if (e.OldPage == wizPageDesigns && e.NewPage == wizPageGeneratingReport)
            {
                bool designSelected = false;
                foreach (DesignSummaryViewModel summary in (this.DataContext as ExportPdfReportViewModel).DesignSummaries)
                {
                    if (summary.IsSelected)
                    {
                        designSelected = true;
                        break;
                    }
                }
                // One selected design is enough to pass; if none is selected the user is told and
                // the move is cancelled.
                if (!designSelected)
                {
                    MessageBox.Show(ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_NO_DESIGN_SELECTED"), ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT"), MessageBox.MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }

            if (e.OldPage == wizPageClient && e.NewPage == wizPageCreator)
            {
                if (Validation.GetHasError(clientName))
                {
                    // Only the first validation error is shown, appended after the localized
                    // prefix.
                    MessageBox.Show(ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_INVALID_CLIENT_NAME", "Invalid client name") + ": " + Validation.GetErrors(clientName)[0].ErrorContent,
                        ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT"), MessageBox.MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                {
                    // The default folder is the user's documents path; the folder of the previous
                    // export replaces it only while that folder still exists.
                    string previousPath = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousPdfExportReportPath);
                    string folder = LocalUserSettings.PvDesignerDocsPath;
                    if (!string.IsNullOrEmpty(previousPath))
                    {
                        string previousFolder = Path.GetDirectoryName(previousPath);
                        if (Directory.Exists(previousFolder))
                        {
                            folder = Path.GetDirectoryName(previousPath);
                        }
                    }

                    ExportPdfReportViewModel viewModel = this.DataContext as ExportPdfReportViewModel;
                    // The localized file name is spliced into the format string, with ClientName
                    // passed as argument {1} so that the name text can include it.
                    string reportPath = string.Format("{0}\\" + ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_FILE_NAME") + ".pdf", folder, viewModel.ClientName);
                    int number = 1;
                    // Numbered names are tried until one is free: if "Report.pdf" exists, "Report
                    // (1).pdf" is tried, then "Report (2).pdf", and so on.
                    while (File.Exists(reportPath))
                    {
                        reportPath = string.Format("{0}\\" + ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_FILE_NAME") + " ({2}).pdf", folder, viewModel.ClientName, number);
                        number++;
                    }
                    viewModel.ExportPdfReportPath = reportPath;
                }
            }

            // Leaving the creator page for the logo page is cancelled while the creator name has a
            // validation error.
            if (e.OldPage == wizPageCreator && e.NewPage == wizPageLogo && Validation.GetHasError(creatorName))
            {
                MessageBox.Show(ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_INVALID_CREATOR_NAME", "Invalid creator name") + ": " + Validation.GetErrors(creatorName)[0].ErrorContent,
                    ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT"), MessageBox.MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        void mWizardControl_SelectedPageChanged(object sender, RoutedEventArgs e)
        {
            // With a single design there is nothing to choose, so the designs page moves straight
            // on to the next page.
            if (mWizardControl.SelectedWizardPage == wizPageDesigns && (this.DataContext as ExportPdfReportViewModel).DesignSummaries.Count == 1)
            {
                mWizardControl.MoveNext();
            }

            // Focus passes to the address field and returns, which leaves the empty creator name
            // field focused.
            if (mWizardControl.SelectedWizardPage == wizPageCreator && string.IsNullOrEmpty(creatorName.Text))
            {
                creatorName.Focus();
                creatorAdressLineOne.Focus();
                creatorName.Focus();
            }

            if (mWizardControl.SelectedWizardPage == wizPageGeneratingReport)
            {
                try
                {
                    // ExportReport runs synchronously on this thread, so a wait cursor is shown
                    // until it returns or throws.
                    Mouse.OverrideCursor = Cursors.Wait;
                    (this.DataContext as ExportPdfReportViewModel).ExportReport();
                    mWizardControl.SelectedWizardPage = wizPageExportSuccessful;
                }
                catch (Exception ex)
                {
                    // Any exception ends on the failure page, with its message shown as the error
                    // details.
                    errorDetails.Text = ex.Message;
                    mWizardControl.SelectedWizardPage = wizPageExportFailed;
                }
                finally
                {
                    // Resetting to null removes the override on both the success path and the
                    // failure path.
                    Mouse.OverrideCursor = null;
                }
            }

            // This runs after the export block has already switched pages, so a failed export
            // reaches this point with the failure page selected and its button reads Close.
            if (mWizardControl.SelectedWizardPage == wizPageExportFailed)
            {
                mWizardControl.NextText = ManagedLocale.Locale.LoadString("ID_WIZARD_CLOSE");
            }
            else if (mWizardControl.SelectedWizardPage == wizPageDesigns || mWizardControl.SelectedWizardPage == wizPageLogo && (this.DataContext as ExportPdfReportViewModel).DesignSummaries.Count == 1)
            {
                // && binds tighter than ||, so Export appears on the designs page, or on the logo
                // page when there is one design, because that design's page is skipped and the
                // next step starts the export.
                mWizardControl.NextText = ManagedLocale.Locale.LoadString("ID_WIZARD_EXPORT");
            }
            else
            {
                mWizardControl.NextText = ManagedLocale.Locale.LoadString("ID_WIZARD_NEXT");
            }
        }

        /// <summary>
        /// Finish closes the wizard with OK, so the caller keeps the entered client and creator.
        /// </summary>
        void mWizardControl_Finish(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        void ChangeExportReportPath_Click(object sender, RoutedEventArgs e)
        {
            ExportPdfReportViewModel viewModel = this.DataContext as ExportPdfReportViewModel;
            string title = ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_SAVE_AS");
            string filter = ManagedLocale.Locale.LoadString("ID_PDF_FILE_FILTER", "PDF files (*.pdf)|*.pdf");
            string selectedPath = string.Empty;
            // The current report path supplies the dialog's starting file name and folder; the
            // path is replaced only when the helper returns true.
            if (LocalUserSettings.GetSaveFileNameFromUser(title, filter, ref selectedPath, Path.GetFileName(viewModel.ExportPdfReportPath), Path.GetDirectoryName(viewModel.ExportPdfReportPath)))
            {
                viewModel.ExportPdfReportPath = selectedPath;
            }
        }

        void ChangeLogo_Click(object sender, RoutedEventArgs e)
        {
            ExportPdfReportViewModel viewModel = this.DataContext as ExportPdfReportViewModel;
            string title = ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_SELECT_LOGO");
            string filter = ManagedLocale.Locale.LoadString("ID_IMAGE_FILE_FILTER", "Image files|*.bmp;*.jpg;*.png");
            string selectedPath = string.Empty;
            string fileName = string.Empty;
            string folder = string.Empty;
            // The current logo's name and folder seed the dialog only when that file exists;
            // otherwise both are passed as empty strings.
            if (File.Exists(viewModel.ExportPdfReportLogoPath))
            {
                fileName = Path.GetFileName(viewModel.ExportPdfReportLogoPath);
                folder = Path.GetDirectoryName(viewModel.ExportPdfReportLogoPath);
            }
            if (LocalUserSettings.GetOpenFileNameFromUser(title, filter, ref selectedPath, fileName, folder))
            {
                viewModel.ExportPdfReportLogoPath = selectedPath;
            }
        }

        void OpenReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The report path is passed to Process.Start, which opens the file with its
                // associated application; any failure shows a localized error message instead.
                System.Diagnostics.Process.Start((this.DataContext as ExportPdfReportViewModel).ExportPdfReportPath);
            }
            catch (Exception)
            {
                MessageBox.Show(ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_OPEN_FAILED"), ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT"), MessageBox.MessageBoxIcon.Error);
            }
        }

        void wizPageClient_Loaded(object sender, RoutedEventArgs e)
        {
            // The focus hop happens only when the client name is empty, so a prefilled name keeps
            // its place in the focus order.
            if (string.IsNullOrEmpty(clientName.Text))
            {
                clientName.Focus();
                clientAdressLineOne.Focus();
                clientName.Focus();
            }
        }
        #endregion
    }
}
