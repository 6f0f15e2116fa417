/*
 * Serves as the view model for exporting a PDF report: it exposes the creator and client address
 * fields, the output and logo paths and a progress value for data binding, and runs the export
 * itself. The address properties hold no state of their own but read and write through the
 * CreatorAddress and ClientAddress of m_exportReportInfo, raising PropertyChanged only when a
 * value changes. ExportReport uses the controller, screenshot manager and results area given to
 * the constructor. It renders result charts and layout views as images first and then writes the
 * report to ExportPdfReportPath, all inside a ScenarioManager.Suspender scope. A lazily built
 * relay command resets the logo path to a localized default.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ManagedCore;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels;
using ManagedLocale;
using ManagedGui;
using static ManagedCore.ScenarioSimulator;

namespace ManagedGui
{
    public class ExportPdfReportViewModel : ViewModelBase
    {
        /// <summary>
        /// Every address property goes through this object, so it and both its CreatorAddress and
        /// ClientAddress must be non-null before a binding reads them; the constructor stores the
        /// argument without checking it.
        /// </summary>
        readonly ExportReportInfo m_exportReportInfo;
        readonly ResultsArea m_ResultsArea;
        /// <summary>
        /// The controller, m_ssm and m_ResultsArea are used only by ExportReport.
        /// </summary>
        private readonly ScenarioManagerController m_scenarioManagerController;
        private readonly ScreenShotManager m_ssm;

        public const int LOGO_WIDTH = 120;
        public const int LOGO_HEIGHT = 120;

        /// <summary>
        /// Starts as an empty collection. Replacing it through the setter raises no
        /// PropertyChanged, while adds and removes inside the collection are reported by
        /// ObservableCollection itself.
        /// </summary>
        ObservableCollection<DesignSummaryViewModel> m_designSummaries = new ObservableCollection<DesignSummaryViewModel>();

        string m_exportPdfReportLogoPath;
        string m_exportPdfReportPath;

        /// <summary>
        /// Starts at zero and is changed only through the Progress setter.
        /// </summary>
        int m_progress;

        public ExportPdfReportViewModel(ExportReportInfo exportReportInfo, ScenarioManagerController smc, ScreenShotManager ssm, ResultsArea resultsArea)
        {
            m_exportReportInfo = exportReportInfo;
            m_scenarioManagerController = smc;
            m_ssm = ssm;
            m_ResultsArea = resultsArea;
        }

        /// <summary>
        /// Names of the properties below, as raised in PropertyChanged.
        /// </summary>
        private const string FIELD_EXPORT_PDF_REPORT_PROGRESS = "Progress";
        /// <summary>
        /// OnPropertyChanged receives these strings as property names, so each must match its
        /// property's name exactly; renaming a property without its constant would leave bound
        /// controls showing stale values.
        /// </summary>
        private const string FIELD_EXPORT_PDF_REPORT_PATH = "ExportPdfReportPath";
        private const string FIELD_EXPORT_PDF_REPORT_LOGO_PATH = "ExportPdfReportLogoPath";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_NAME = "CreatorName";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_ADDRESS_1 = "CreatorAdressLineOne";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_ADDRESS_2 = "CreatorAdressLineTwo";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_CITY = "CreatorCity";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_STATE_PROVINCE = "CreatorStateProvince";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_ZIP_CODE = "CreatorZipPostalCode";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_PHONE_NUMBER = "CreatorPhoneNumber";
        private const string FIELD_EXPORT_PDF_REPORT_CREATOR_COUNTRY = "CreatorCountry";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_NAME = "ClientName";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_ADDRESS_1 = "ClientAdressLineOne";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_ADDRESS_2 = "ClientAdressLineTwo";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_CITY = "ClientCity";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_STATE_PROVINCE = "ClientStateProvince";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_ZIP_CODE = "ClientZipPostalCode";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_PHONE_NUMBER = "ClientPhoneNumber";
        private const string FIELD_EXPORT_PDF_REPORT_CLIENT_COUNTRY = "ClientCountry";
        /// <summary>
        /// The creator name shown in a Telretia build.
        /// </summary>
        private const string FIELD_TELRETIA = "Telretia";

        /// <summary>
        /// Unlike the address properties, the setter raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public int Progress
        {
            get { return m_progress; }
            set
            {
                m_progress = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_PROGRESS);
            }
        }


        public ObservableCollection<DesignSummaryViewModel> DesignSummaries
        {
            get { return m_designSummaries; }
            set { m_designSummaries = value; }
        }

        /// <summary>
        /// The destination passed to m_scenarioManagerController.ExportReport; nothing here checks
        /// that it is set or valid before exporting.
        /// </summary>
        public string ExportPdfReportPath
        {
            get { return m_exportPdfReportPath; }
            set
            {
                m_exportPdfReportPath = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_PATH);
            }
        }

        /// <summary>
        /// CanClearLogo reads this value, so it decides whether the clear-logo command is enabled.
        /// </summary>
        public string ExportPdfReportLogoPath
        {
            get { return m_exportPdfReportLogoPath; }
            set
            {
                m_exportPdfReportLogoPath = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_LOGO_PATH);
            }
        }

        /// <summary>
        /// The name is fixed in a Telretia build, so the field should be read-only there.
        /// </summary>
        public bool IsCreatorNameEditable
        {
            // Evaluated on every read. It uses the same check as CreatorName's getter and setter,
            // so the editability of the field and the fixed name it shows always agree.
            get { return !ManagedGuiRoot.IsTelretiaBuild(); }
        }

        #region Address Properties Section
        public string CreatorName
        {
            get
            {
                // In a Telretia build the displayed name is always FIELD_TELRETIA, whatever is
                // stored in CreatorAddress.Name.
                if (ManagedGuiRoot.IsTelretiaBuild())
                {
                    return FIELD_TELRETIA;
                }
                return m_exportReportInfo.CreatorAddress.Name;
            }
            set
            {
                // Writes are ignored in a Telretia build. In any build, setting the current value
                // raises no notification.
                if (ManagedGuiRoot.IsTelretiaBuild() || value == m_exportReportInfo.CreatorAddress.Name)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.Name = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_NAME);
            }
        }
        /// <summary>
        /// Each creator property from here follows one pattern: the getter reads a member of
        /// CreatorAddress, and the setter returns early when the new value equals the stored one,
        /// otherwise storing it and raising PropertyChanged with its FIELD_ constant. The
        /// comparison is string ==, which is ordinal and case-sensitive and treats null as equal to
        /// null. For example, writing "Main St" over "Main St" raises nothing, while "main St" is
        /// stored and raised.
        /// </summary>
        public string CreatorAdressLineOne
        { 
            get { return m_exportReportInfo.CreatorAddress.AdressLineOne; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.AdressLineOne)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.AdressLineOne = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_ADDRESS_1);
            }
        }
        public string CreatorAdressLineTwo
        { 
            get { return m_exportReportInfo.CreatorAddress.AdressLineTwo; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.AdressLineTwo)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.AdressLineTwo = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_ADDRESS_2);
            }
        }
        public string CreatorCity
        { 
            get { return m_exportReportInfo.CreatorAddress.City; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.City)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.City = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_CITY);
            }
        }
        public string CreatorStateProvince 
        { 
            get { return m_exportReportInfo.CreatorAddress.StateProvince; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.StateProvince)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.StateProvince = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_STATE_PROVINCE);
            }
        }
        public string CreatorZipPostalCode 
        {
            get { return m_exportReportInfo.CreatorAddress.ZipPostalCode; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.ZipPostalCode)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.ZipPostalCode = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_ZIP_CODE);
            }
        }
        public string CreatorPhoneNumber
        { 
            get { return m_exportReportInfo.CreatorAddress.PhoneNumber; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.PhoneNumber)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.PhoneNumber = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_PHONE_NUMBER);
            }
        }
        public string CreatorCountry
        { 
            get { return m_exportReportInfo.CreatorAddress.Country; }
            set
            {
                if (value == m_exportReportInfo.CreatorAddress.Country)
                {
                    return;
                }
                m_exportReportInfo.CreatorAddress.Country = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CREATOR_COUNTRY);
            }
        }

        /// <summary>
        /// The client properties repeat the creator pattern against ClientAddress. Unlike
        /// CreatorName, ClientName has no build check, so it is always editable and shows exactly
        /// what is stored.
        /// </summary>
        public string ClientName 
        { 
            get { return m_exportReportInfo.ClientAddress.Name; }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.Name)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.Name = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_NAME);
            }
        }
        public string ClientAdressLineOne 
        { 
            get { return m_exportReportInfo.ClientAddress.AdressLineOne; }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.AdressLineOne)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.AdressLineOne = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_ADDRESS_1);
            }
        }

        public string ClientAdressLineTwo 
        { 
            get { return m_exportReportInfo.ClientAddress.AdressLineTwo; }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.AdressLineTwo)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.AdressLineTwo = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_ADDRESS_2);
            }
        }

        public string ClientCity
        { 
            get { return m_exportReportInfo.ClientAddress.City;  }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.City)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.City = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_CITY);
            }
        }

        public string ClientStateProvince 
        { 
            get { return m_exportReportInfo.ClientAddress.StateProvince;  }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.StateProvince)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.StateProvince = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_STATE_PROVINCE);
            }
        }

        public string ClientZipPostalCode
        { 
            get { return m_exportReportInfo.ClientAddress.ZipPostalCode; }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.ZipPostalCode)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.ZipPostalCode = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_ZIP_CODE);
            }
        }

        public string ClientPhoneNumber 
        { 
            get { return m_exportReportInfo.ClientAddress.PhoneNumber;  }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.PhoneNumber)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.PhoneNumber = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_PHONE_NUMBER);
            }
        }

        public string ClientCountry 
        { 
            get { return m_exportReportInfo.ClientAddress.Country; }
            set
            {
                if (value == m_exportReportInfo.ClientAddress.Country)
                {
                    return;
                }
                m_exportReportInfo.ClientAddress.Country = value;
                OnPropertyChanged(FIELD_EXPORT_PDF_REPORT_CLIENT_COUNTRY);
            }
        }
        #endregion

        /// <summary>
        /// Runs synchronously on the calling thread, in three ordered steps. Both image exports
        /// receive the same ScreenShotManager before ExportReport is handed it, along with this
        /// view model.
        /// </summary>
        public void ExportReport()
        {
            // The Suspender is disposed when the using block ends, including when one of the
            // export calls throws, so whatever it does to the simulators is undone on every exit
            // path.
            using (new ScenarioManager.Suspender(m_scenarioManagerController.ScenarioManager.Simulators))
            {
                // Charts are rendered at twice the results graph size on each axis; for example, a
                // RESULT_GRAPH_WIDTH of 400 gives images 800 wide.
                m_ResultsArea.ExportResultChartsAsImage(m_ssm, m_scenarioManagerController, this, 2 * ResultsArea.RESULT_GRAPH_WIDTH, 2 * ResultsArea.RESULT_GRAPH_HEIGHT);
                // Layout views are rendered at a fixed 1000 by 1000, independent of the chart size
                // above.
                m_scenarioManagerController.ExportLayoutViewsAsImage(m_ssm, this, 1000, 1000);
                // Runs last, after both image exports have finished, and writes the report to
                // ExportPdfReportPath.
                m_scenarioManagerController.ExportReport(m_ssm, ExportPdfReportPath, this);
            }
        }

        /// <summary>
        /// Has an empty body, so calling it changes neither Progress nor any other state.
        /// </summary>
        public void UpdateProgress(int value)
        {
        }

        #region ClearLogoCommand

        RelayCommand m_ClearLogoCommand;
        /// <summary>
        /// The command is created on first read and the same instance is returned afterwards, so
        /// every binding shares one command object.
        /// </summary>
        public ICommand ClearLogoCommand
        {
            get
            {
                if (m_ClearLogoCommand == null)
                    m_ClearLogoCommand = new RelayCommand(ClearLogo, CanClearLogo);
                return m_ClearLogoCommand;
            }
        }

        void ClearLogo()
        {
            // Sets the path through the property, so PropertyChanged is raised and CanClearLogo
            // then returns false, because the path now equals the default.
            ExportPdfReportLogoPath = Locale.LoadString("DefaultLogoPath");
        }
        /// <summary>
        /// Enabled only when a path is set and differs from the localized default. A null or empty
        /// path gives false, as does the default; any other chosen file path gives true.
        /// </summary>
        bool CanClearLogo()
        {
            if (string.IsNullOrEmpty(ExportPdfReportLogoPath))
                return false;
            return (ExportPdfReportLogoPath != Locale.LoadString("DefaultLogoPath"));
        }
        #endregion
    }
}
