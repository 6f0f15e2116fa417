/*
 * Shows a chart of monthly power with one series for each scenario whose AC status is Complete and
 * whose system status is PvSystemOk, and keeps that chart in step with the scenario list. OnLoaded
 * subscribes to the controller collection and to each results object, and the handlers route every
 * change to InitChartSeries and UpdateState. InitChartSeries decides how many empty series exist.
 * UpdateState binds each series to its scenario's data, row checkbox and colour swatch, then
 * computes the power summary. The radio handlers switch the chart mode and save the choice in
 * ApplicationSettings. The report command runs a wizard, and ExportResultChartsAsImage toggles row
 * checkboxes to render one combined chart image plus one image per selected scenario.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;
using Syncfusion.Windows.Chart;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.IO;
using System.Globalization;

#endregion

namespace ManagedGui {
	public partial class ResultsArea : ViewAreaGrid {

		#region Constructors and Loaded/Unloaded

		public static int RESULT_GRAPH_WIDTH = 520;
		public static int RESULT_GRAPH_HEIGHT = 200;

		/// <summary>
		/// Bound in the constructor to ExportReportCommandHandler, which expects the command
		/// parameter to be a ScenarioManagerController.
		/// </summary>
		public static readonly RoutedCommand GenerateReportCommand = new RoutedCommand();

		public ResultsArea( ) {
            InitializeComponent( );
			CommandBindings.Add( new CommandBinding( GenerateReportCommand, ExportReportCommandHandler ) );
			// A count of zero means the first non-forced InitChartSeries rebuilds as soon as any
			// scenario is complete.
			mNumCompleteScenarios = 0;
		}

		public BitmapEncoder ExportResultChartAsImage(int width, int height)
		{
			// The chart's index is saved so it can be put back at the same position, which keeps
			// its grid layout order.
			int i = mResultsAreaGrid.Children.IndexOf(mMonthPowerChart);
			// A WPF element can have only one visual parent, so the chart must leave the grid
			// before the off-screen host can take it.
			mResultsAreaGrid.Children.Remove(mMonthPowerChart);

			// Layout the chart for export as an image.    
			UniformGrid chartSourceControl = new UniformGrid()
			{
				DataContext = mResultsAreaGrid.DataContext 
			};
			chartSourceControl.Children.Add(mMonthPowerChart);
			// Measure, Arrange and UpdateLayout lay the chart out at the requested size without
			// showing it, so RenderTargetBitmap captures it at that size.
			chartSourceControl.Measure(new Size(width, height));
			chartSourceControl.Arrange(new Rect(new Size(width, height)));
			chartSourceControl.UpdateLayout();

			// A width of 520 at 96 DPI renders 520 physical pixels, one pixel per
			// device-independent unit.
			RenderTargetBitmap rtb = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
			rtb.Render(chartSourceControl);
			PngBitmapEncoder encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(rtb));
			// The chart is detached from the host and reinserted at its old index before
			// returning. The returned encoder holds the frame that has not been saved yet.
			chartSourceControl.Children.Remove(mMonthPowerChart);
			mResultsAreaGrid.Children.Insert(i, mMonthPowerChart);
			return encoder;
		}

		private void OnLoaded( object sender, RoutedEventArgs e ) {
            ManagedCore.Logger.WriteLine("Loaded ResultsArea");
			if( DesignerProperties.GetIsInDesignMode( this ) ) {
				return;
			}
			// The as cast gives null if DataContext is some other type, and the next line would
			// then throw.
			mScenarioManagerController = DataContext as ScenarioManagerController;
			mScenarioManagerController.ScenarioControllers.CollectionChanged += OnScenarioControllersChanged;
			foreach( var controller in mScenarioManagerController.ScenarioControllers ) {
				controller.ScenarioResults.PropertyChanged += OnScenarioResultsChanged;
			}
			UpdateState();

            {
                // A missing setting is stored as "0", so later loads find a value. Any stored
                // value other than "0" selects Daily.
                string type = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastChartDataType);
                if (type == null)
                {
                    type = "0";
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastChartDataType, type);
                }
                TempSelectedChartDataType = (type == "0") ? ChartDataTypeEnum.MonthlyTotal : ChartDataTypeEnum.Daily;
            }

            {
                string type = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastPowerSummaryType);
                if (type == null)
                {
                    type = "0";
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastPowerSummaryType, type);
                }
                // The same rule as above: "0" means compare, and anything else means combine.
                TempPowerSummaryType = (type == "0") ? PowerSummaryTypeEnum.ComparePowerData : PowerSummaryTypeEnum.CombinePowerData;
                ManagedCore.Logger.WriteLine("Leaving ResultsArea.OnLoaded");
            }
            
        }

		private void OnUnloaded( object sender, RoutedEventArgs e ) {
			// Reverses the subscriptions made in OnLoaded and clears the series. The count is
			// reset so the next load rebuilds the chart.
			foreach( var controller in mScenarioManagerController.ScenarioControllers ) {
				controller.ScenarioResults.PropertyChanged -= OnScenarioResultsChanged;
			}
			mMonthPowerChart.Areas[0].Series.Clear();
			mNumCompleteScenarios = 0;
			mScenarioManagerController.ScenarioControllers.CollectionChanged -= OnScenarioControllersChanged;
		}

		private void OnScenarioControllersChanged( object sender, NotifyCollectionChangedEventArgs e ) {
			// Only Add and Remove are handled. Any other action, such as Replace, Move or Reset,
			// throws.
			switch( e.Action ) {
				case NotifyCollectionChangedAction.Add: {
					foreach( ScenarioController controller in e.NewItems ) {
						controller.ScenarioResults.PropertyChanged += OnScenarioResultsChanged;
					}
					break;
				}
				case NotifyCollectionChangedAction.Remove: {
					foreach( ScenarioController controller in e.OldItems ) {
						controller.ScenarioResults.PropertyChanged -= OnScenarioResultsChanged;
					}
					break;
				}
				default: {
					throw new Exception( "unsupported operation" );
				}
			}
			// The refresh is forced because a change can shift which controller sits at each index
			// even when the number of complete scenarios stays the same.
			InitChartSeries( true );
			UpdateState();
		}

		private void OnScenarioResultsChanged( object sender, PropertyChangedEventArgs e ) {
			// Only a change of ResultsStateChangeEventArgs updates the view, so other result
			// property notifications are ignored.
			if( PropertyChangeNotifier<ScenarioSimulatorController>.IsProperty( e.PropertyName, simController => simController.ResultsStateChangeEventArgs ) ) {
				UpdateState();
			}
		}

		/// <summary>
		/// Keeps the chart's series count equal to the number of complete, OK scenarios.
		/// UpdateState relies on this, because it fills series[k] for the k-th such controller in
		/// list order.
		/// </summary>
		private void InitChartSeries(bool forceRefresh)
		{
			int completeScenarioCount = 0;
			for (int i = 0; i < mScenarioManagerController.ScenarioControllers.Count; ++i)
			{
				var controller = mScenarioManagerController.ScenarioControllers[i];
				if (controller.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ScenarioSimulator.Status.Complete &&
					controller.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemOk)
				{
					completeScenarioCount++;
				}
			}
			// Example: two scenarios were complete before and two are complete now, without a
			// forced refresh. The existing series and their bindings are kept.
			if (!forceRefresh && mNumCompleteScenarios == completeScenarioCount)
			{
				return;
			}
			mMonthPowerChart.Areas[0].Series.Clear();
			mNumCompleteScenarios = 0;
			for (int i = 0; i < mScenarioManagerController.ScenarioControllers.Count; ++i)
			{
				var controller = mScenarioManagerController.ScenarioControllers[i];
				if (controller.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ScenarioSimulator.Status.Complete &&
					controller.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemOk)
				{
					mNumCompleteScenarios++;
					// New series are empty. UpdateState sets their type, data binding, label and
					// visibility.
					mMonthPowerChart.Areas[0].Series.Add(new ChartSeries());
				}
			}
		}

		private void UpdateState( ) {
			for( int i = 0; i < mScenarioManagerController.ScenarioControllers.Count; ++i ) {
				ScenarioController controller = mScenarioManagerController.ScenarioControllers[ i ];
				// While any OK scenario is still processing, nothing is redrawn, so the chart is
				// not rebuilt with partial results.
				if( controller.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ScenarioSimulator.Status.Processing && controller.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemOk ) {
					return;
				}
			}
			
			InitChartSeries(false);

			bool hasCompleteScenario = false;
			int numSelectedScenarios = 0;

			// If the list view has not yet caught up with the controller collection, row index i
			// would not match controller i, so the update waits.
			if( mResultsList.Items.Count != mScenarioManagerController.ScenarioControllers.Count ) {
				return;
			}

			int seriesIndex = 0;
			double maxOfAllSeries = Double.MinValue, minOfAllSeries = Double.MaxValue;
			double sumOfAllSeries = 0;
			for( int i = 0; i < mScenarioManagerController.ScenarioControllers.Count; ++i ) {
				ScenarioController controller = mScenarioManagerController.ScenarioControllers[ i ];
				if( controller.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ScenarioSimulator.Status.Complete && controller.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemOk ) {
					ChartSeries series;
					try {
						// seriesIndex counts complete scenarios with the same filter used in
						// InitChartSeries. If the chart has fewer series than expected, the update
						// stops.
						series = mMonthPowerChart.Areas[0].Series[seriesIndex++];
					} catch( Exception ) {
						return;
					}
					// Compare draws columns side by side, and combine stacks them, to match the
					// summary computed below.
					series.Type = (TempPowerSummaryType == PowerSummaryTypeEnum.ComparePowerData) ? ChartTypes.Column : ChartTypes.StackingColumn;
					series.BindingPathX = "Month";
					series.BindingPathsY = new string [ ] { "Power" };
					series.IsIndexed = true;
					if (TempSelectedChartDataType == ChartDataTypeEnum.MonthlyTotal)
                        series.SetBinding( ChartSeries.DataSourceProperty, new Binding( "MonthlyTotalPower" ) { Source = controller.ScenarioResults } );
					else
						series.SetBinding( ChartSeries.DataSourceProperty, new Binding( "DailyAvgForMonthPower" ) { Source = controller.ScenarioResults } );
					

					// ContainerFromIndex returns null for a row whose container has not been
					// generated. One UpdateLayout is tried before giving up.
					var lvi = (ListViewItem)mResultsList.ItemContainerGenerator.ContainerFromIndex( i );
					if (lvi == null)
					{
						mResultsList.UpdateLayout();
						lvi = (ListViewItem)mResultsList.ItemContainerGenerator.ContainerFromIndex(i);
						if (lvi == null)
                            return;
					}
					var visibleCheckbox = (CheckBox) Utility.FindByName( "mDisplaySeriesCheckBox", lvi );
					// A two-way binding means the row checkbox shows and hides the series, and a
					// change to series visibility is reflected back in the checkbox.
					var binding = new Binding( "IsChecked" ) { Source = visibleCheckbox, Mode = BindingMode.TwoWay };
					series.SetBinding( ChartSeries.IsVisibleProperty, binding );
					var colorTab = (Ellipse) Utility.FindByName( "mScenarioColorEllipse", lvi );
					// The row's ellipse is filled with the series Interior brush, so it shows the
					// same colour as that scenario's columns.
					colorTab.SetBinding( Shape.FillProperty, new Binding( "Interior" ) { Source = series } );
					series.Label = mScenarioManagerController.ScenarioControllers[ i ].Scenario.Name;
                    // Only visible series count toward the summary. Hidden scenarios are excluded
                    // from the min, max and sum.
                    if (series.IsVisible) {
						hasCompleteScenario = true;
						++numSelectedScenarios;
						if (controller.ScenarioResults.AnnualAcOutput > maxOfAllSeries)
							maxOfAllSeries = controller.ScenarioResults.AnnualAcOutput;
						if (controller.ScenarioResults.AnnualAcOutput < minOfAllSeries)
							minOfAllSeries = controller.ScenarioResults.AnnualAcOutput;
						sumOfAllSeries += controller.ScenarioResults.AnnualAcOutput;
					}

				}
			}

			// Example: visible annual outputs of 100, 150 and 120 give 370 when combining and 150
			// - 100 = 50 when comparing. With fewer than two visible scenarios, PowerSummary keeps
			// its previous value and its panel is collapsed.
			if (numSelectedScenarios >= 2)
			{
				// update power summary
				PowerSummary = TempPowerSummaryType == PowerSummaryTypeEnum.CombinePowerData ? sumOfAllSeries : maxOfAllSeries - minOfAllSeries;
			}

			mSelectCompareCombineRadios.Visibility = (numSelectedScenarios >= 2) ? Visibility.Visible : Visibility.Collapsed;
			mResultsPanelStackPanel.Visibility = mSelectCompareCombineRadios.Visibility;
			// Hidden rather than Collapsed keeps the space for the chart and radios even when no
			// scenario is showing.
			mSelectTotalMonthDailyAvgRadios.Visibility = hasCompleteScenario ? Visibility.Visible : Visibility.Hidden;
			mMonthPowerChart.Visibility = hasCompleteScenario ? Visibility.Visible : Visibility.Hidden;
		}

		#endregion


        #region PowerSummaryTypeProperty
        public enum PowerSummaryTypeEnum
        {
            ComparePowerData = 0,
            CombinePowerData = 1
        };

        public static readonly DependencyProperty TempPowerSummaryTypeProperty = DependencyProperty.Register("TempPowerSummaryType", typeof(PowerSummaryTypeEnum), typeof(ResultsArea), new PropertyMetadata(PowerSummaryTypeEnum.ComparePowerData));

        public PowerSummaryTypeEnum TempPowerSummaryType
        {
            set { SetValue(TempPowerSummaryTypeProperty, value); }
            get { return (PowerSummaryTypeEnum)GetValue(TempPowerSummaryTypeProperty); }
        }


        #endregion

        #region PowerSummaryProperty

        /// <summary>
        /// Registered under the name "PowerSummary" with a default of 0.0. It is set only by
        /// UpdateState.
        /// </summary>
        public static readonly DependencyProperty TempPowerSummaryProperty = DependencyProperty.Register("PowerSummary", typeof(double), typeof(ResultsArea), new PropertyMetadata(0.0));

        public double PowerSummary
        {
            set { SetValue(TempPowerSummaryProperty, value); }
            get { return (double)GetValue(TempPowerSummaryProperty); }
        }


        #endregion

		private void OnCompareRadioBtnChecked(object sender, RoutedEventArgs e)
		{
			// Before OnLoaded has assigned the controller, these handlers do nothing and save
			// nothing.
			if (mScenarioManagerController == null) { return; }
			TempPowerSummaryType = PowerSummaryTypeEnum.ComparePowerData;
			InitChartSeries(true);
			UpdateState();
			// Saved as "0" or "1" with invariant culture, matching the string test in OnLoaded.
			ApplicationSettings.Instance.SetValue(ApplicationSettings.LastPowerSummaryType, Convert.ToString((int)TempPowerSummaryType, CultureInfo.InvariantCulture));
		}

		private void OnCompareRadioBtnUnchecked(object sender, RoutedEventArgs e)
		{
			if (mScenarioManagerController == null) { return; }
			TempPowerSummaryType = PowerSummaryTypeEnum.CombinePowerData;
			InitChartSeries(true);
			UpdateState();
			// Unchecking compare means combine, so a pair of radio buttons needs only these two
			// handlers.
			ApplicationSettings.Instance.SetValue(ApplicationSettings.LastPowerSummaryType, Convert.ToString((int)TempPowerSummaryType, CultureInfo.InvariantCulture));
		}



		#region TempSelectedChartDataTypeProperty
		public enum ChartDataTypeEnum {
			MonthlyTotal = 0,
			Daily = 1
		};

		public static readonly DependencyProperty TempSelectedChartDataTypeProperty = DependencyProperty.Register("TempSelectedChartDataType", typeof(ChartDataTypeEnum), typeof(ResultsArea), new PropertyMetadata(ChartDataTypeEnum.MonthlyTotal));

		public ChartDataTypeEnum TempSelectedChartDataType {
			set { SetValue(TempSelectedChartDataTypeProperty, value); }
			get { return (ChartDataTypeEnum)GetValue(TempSelectedChartDataTypeProperty); }
		}

		#endregion

		private void OnTotalMonthRadioBtnChecked(object sender, RoutedEventArgs e ) {
			if( mScenarioManagerController == null ) { return; }
			TempSelectedChartDataType = ChartDataTypeEnum.MonthlyTotal;
			InitChartSeries( true );
			UpdateState();
			ApplicationSettings.Instance.SetValue( ApplicationSettings.LastChartDataType, Convert.ToString( (int)TempSelectedChartDataType, CultureInfo.InvariantCulture ) );
		}

		private void OnTotalMonthRadioBtnUnchecked( object sender, RoutedEventArgs e ) {
			if( mScenarioManagerController == null ) { return; }
			TempSelectedChartDataType = ChartDataTypeEnum.Daily;
			InitChartSeries( true );
			UpdateState();
			// Saves "0" for monthly total and "1" for daily average. OnLoaded reads this back.
			ApplicationSettings.Instance.SetValue( ApplicationSettings.LastChartDataType, Convert.ToString( (int)TempSelectedChartDataType, CultureInfo.InvariantCulture ) );
		}

		private void OnDisplayScenarioSeries( object sender, RoutedEventArgs e ) {
			// Re-runs UpdateState so that the power summary and panel visibility reflect the
			// current set of visible series.
			UpdateState();
		}

		private void OnCsvLinkMouseUp( object sender, MouseButtonEventArgs e ) {
			// The link's DataContext is the row's ScenarioController. The Suspender is disposed
			// when the using block ends, after the CSV export.
			TextBlock link = (TextBlock) sender;
			var scenarioController = (ScenarioController) link.DataContext;
            using (new ScenarioSimulator.Suspender(scenarioController.Scenario.Simulator))
            {
                scenarioController.ExportCsvFile();
            }
		}
        
		/// <summary>
		/// Renders ResultCharts[0] with the wizard-selected scenarios visible together, and
		/// ResultCharts[i + 1] with only scenario i visible. It then restores each row checkbox.
		/// Progress moves through the bands 0-5, 5-10, 10-15, 15-20, 20-65 and 65-70.
		/// </summary>
		public void ExportResultChartsAsImage(ScreenShotManager ssm, ScenarioManagerController smc, ExportPdfReportViewModel vm, int width, int height) {
			vm.UpdateProgress(0);
			List<CheckBox> listCheckBox = new List<CheckBox>();
			// Integer division: with 3 scenarios each row adds 1, and with more than 5 the step is
			// 0. The fixed values set between phases keep the overall progress on track.
			int step = 5 / smc.ScenarioControllers.Count;
			for (int i = 0; i < smc.ScenarioControllers.Count; i++){
				ListViewItem container = mResultsList.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem;
				listCheckBox.Add(Utility.FindByName("mDisplaySeriesCheckBox", container) as CheckBox);
				vm.UpdateProgress(vm.Progress += step);
			}
			vm.UpdateProgress(5);
			////get origin checkbox value, and switch
			var tempValues = new bool?[smc.ScenarioControllers.Count];
			step = 5 / smc.ScenarioControllers.Count;
			for (int i = 0; i < listCheckBox.Count; i++) {
				tempValues[i] = listCheckBox[i].IsChecked;

				// Toggles a row when it is unchecked but selected in the wizard and enabled, or
				// checked but not selected. Afterwards the visible series match the selection.
				if (listCheckBox[i].IsChecked != true && vm.DesignSummaries[i].IsSelected && listCheckBox[i].IsEnabled || listCheckBox[i].IsChecked == true && !vm.DesignSummaries[i].IsSelected) {
					// Toggling through the automation peer raises the same Checked and Unchecked
					// events a click would, so the two-way series binding and handlers react as
					// they do for a user.
					CheckBoxAutomationPeer peer = new CheckBoxAutomationPeer(listCheckBox[i]);
					IToggleProvider toggleProv = peer.GetPattern(PatternInterface.Toggle) as IToggleProvider;
					toggleProv.Toggle();
					vm.UpdateProgress(vm.Progress += step);
				}
			}
			vm.UpdateProgress(10);
			// Slot 0 holds the chart with every selected scenario visible together.
			ssm.ResultCharts[0] = ExportResultChartAsImage(width, height);
			vm.UpdateProgress(15);
			step = 5 / listCheckBox.Count;
			// Unchecks every enabled row, so each per-scenario image below starts from an empty
			// chart.
			for (int i = 0; i < listCheckBox.Count; i++) {
				if (listCheckBox[i].IsChecked == true && listCheckBox[i].IsEnabled) {
					CheckBoxAutomationPeer peer = new CheckBoxAutomationPeer(listCheckBox[i]);
					IToggleProvider toggleProv = peer.GetPattern(PatternInterface.Toggle) as IToggleProvider;
					toggleProv.Toggle();
				}
				vm.UpdateProgress(vm.Progress += step);
			}
			vm.UpdateProgress(20);

			// Example: 45 / 3 = 15, so three selected scenarios take progress from 20 to 65.
			step = 45 / listCheckBox.Count;
			for (int i = 0; i < listCheckBox.Count; i++) {
				// DesignSummaries is filled in controller order by ExportReportCommandHandler, so
				// index i refers to row i here.
				if (vm.DesignSummaries[i].IsSelected) {
					IToggleProvider toggleProv = null;
					// A disabled row is not toggled, and its image is rendered with whatever is
					// then visible. The second Toggle is guarded the same way, so toggleProv is
					// never used while null.
					if (listCheckBox[i].IsEnabled) {
						CheckBoxAutomationPeer peer = new CheckBoxAutomationPeer(listCheckBox[i]);
						toggleProv = peer.GetPattern(PatternInterface.Toggle) as IToggleProvider;
						toggleProv.Toggle();
					}
					ssm.ResultCharts[i + 1] = ExportResultChartAsImage(width, height);
					if (listCheckBox[i].IsEnabled) {
						toggleProv.Toggle();
					}
					vm.UpdateProgress(vm.Progress += step);
				}
			}
			vm.UpdateProgress(65);

			//Recover the origin value
			step = 5 / listCheckBox.Count;
			for (int i = 0; i < listCheckBox.Count; i++) {
				// All enabled rows are unchecked at this point, so toggling those that were
				// originally checked restores the starting state.
				if (tempValues[i].Value && listCheckBox[i].IsEnabled) {
					CheckBoxAutomationPeer peer = new CheckBoxAutomationPeer(listCheckBox[i]);
					IToggleProvider toggleProv = peer.GetPattern(PatternInterface.Toggle) as IToggleProvider;
					toggleProv.Toggle();
				}
				vm.UpdateProgress(vm.Progress += step);
			}
			vm.UpdateProgress(70);
		}

		private void ExportReportCommandHandler( object sender, ExecutedRoutedEventArgs e ) {

			// Without a valid license, a message is shown and no wizard opens.
			if (ManagedGuiRoot.Instance.CheckedLicenseStatus != ManagedGuiRoot.LicenseStatus.LicenseStatusValid)
			{
				MessageBox.Show(Locale.LoadString("GP_InvalidLicenseForExportingReport"), Locale.LoadString("Export"));
				return;
			}

            
			var smc = e.Parameter as ScenarioManagerController;
			var ssm = new ScreenShotManager();

			// Client
            Address clientAddress = smc.ScenarioManager.ParentSession.ClientAddress;

			// Creator
			Address creatorAddress;
            String creatorName;
            // Creator details are read from settings only when a creator name has been stored.
            // Otherwise an empty Address is used.
            if ((creatorName = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorName)) == null)
            {
				creatorAddress = new Address();
			}
			else
			{
				
				creatorAddress = new Address()
				{
					Name = creatorName,
                    AdressLineOne = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorAddressLineOne),
					AdressLineTwo = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorAddressLineTwo),
					City = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorCity),
					StateProvince = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorStateProvince),
					ZipPostalCode = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorZipPostalCode),
					PhoneNumber = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorPhoneNumber),
					Country = ApplicationSettings.Instance.GetValue(ApplicationSettings.CreatorCountry),

				};
			}
			// Export Report Info
			var reportInfo = new ExportReportInfo(clientAddress, creatorAddress);

			var vm = new ExportPdfReportViewModel(reportInfo, smc, ssm, this);
			var wizard = new ExportPdfReportWizard();

			// The default path is the default report folder plus the localized word for "Report"
			// with a .pdf extension.
			vm.ExportPdfReportPath = ReportExportFolder.GetDefaultFolder() + "\\" + Locale.LoadString("Report") + ".pdf";
			//to determin which logo path show
			String path =  ApplicationSettings.Instance.GetValue (ApplicationSettings.PreviousPdfExportReportLogoPath);
			// The last logo path is reused only if it still points to an existing file. Otherwise
			// the localized default image value is used.
			if (String.IsNullOrEmpty(path) || !File.Exists (path)) {
				path =  Locale.LoadString("PDFImage");
			}
			vm.ExportPdfReportLogoPath = path;


			// One summary entry is created for each scenario, in collection order, so wizard
			// selections line up with result list rows.
			foreach( var item in smc.ScenarioControllers) {
				var dvm = new DesignSummaryViewModel(vm.DesignSummaries);
				dvm.Name = item.ScenarioName;
				vm.DesignSummaries.Add(dvm);
			}

			wizard.DataContext = vm;

			var retVal = wizard.ShowDialog();
			// ShowDialog returns a nullable bool. Only an explicit true saves anything, and cancel
			// or close leaves settings unchanged.
			if( retVal.HasValue && retVal.Value ) {
				// The client details entered in the wizard replace the session's client address.
				smc.ScenarioManager.ParentSession.ClientAddress = new Address(vm.ClientName, vm.ClientAdressLineOne, vm.ClientAdressLineTwo, vm.ClientCity, vm.ClientStateProvince, vm.ClientZipPostalCode, vm.ClientPhoneNumber, vm.ClientCountry);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorName, vm.CreatorName);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorAddressLineOne, vm.CreatorAdressLineOne);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorAddressLineTwo, vm.CreatorAdressLineTwo);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorCity, vm.CreatorCity);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorStateProvince, vm.CreatorStateProvince);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorZipPostalCode, vm.CreatorZipPostalCode);

				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorPhoneNumber, vm.CreatorPhoneNumber);

				// we do not have UI for this yet.
				ApplicationSettings.Instance.SetValue(ApplicationSettings.CreatorCountry, vm.ClientCountry);

				// A path is remembered only if the file exists after the wizard closes. Otherwise
				// the setting is cleared by storing null.
				if( File.Exists( vm.ExportPdfReportPath ) ) {
					ApplicationSettings.Instance.SetValue( ApplicationSettings.PreviousPdfExportReportPath, vm.ExportPdfReportPath );
				}
				else {
					ApplicationSettings.Instance.SetValue( ApplicationSettings.PreviousPdfExportReportPath, null );
				}
				if( File.Exists( vm.ExportPdfReportLogoPath ) ) {
					ApplicationSettings.Instance.SetValue( ApplicationSettings.PreviousPdfExportReportLogoPath, vm.ExportPdfReportLogoPath );
				}
				else {
					ApplicationSettings.Instance.SetValue( ApplicationSettings.PreviousPdfExportReportLogoPath, null );
				}
			}
		}

		
		#region Instance Variables

		/// <summary>
		/// Set in OnLoaded from DataContext. The radio handlers treat null as not yet loaded.
		/// </summary>
		ScenarioManagerController mScenarioManagerController;
		/// <summary>
		/// After a rebuild in InitChartSeries, equals the number of series in the chart. It is
		/// compared with a fresh count to skip unnecessary rebuilds.
		/// </summary>
		int mNumCompleteScenarios;

		#endregion
	}
}
