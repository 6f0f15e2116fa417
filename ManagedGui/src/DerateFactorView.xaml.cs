/*
 * Hosts a dialog where seven derating factors are edited on sliders and applied to a scenario. On
 * load it refreshes the sliders from the view model, caches their starting values and fills the
 * inverter-efficiency text. Every slider change rebuilds the combined preview and its per-inverter
 * tooltip. The OK button raises a routed command that can run only while some slider differs from
 * its cached value, and running it hands the seven values and the Scenario to DeratingDoCommand.
 * DataContext must be a DeratingFactorViewModel before Loaded fires, since every handler casts it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using ManagedGui.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using ManagedCore;
namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for DerateFactorView.xaml
    /// </summary>
    public partial class DeratingFactorView : Dialog
    {
        /// <summary>
        /// Bound in the constructor to ApplyDeratingCommandHandler and
        /// CanExecuteApplyDeratingCommandHandler, so OK and any other source run the same path.
        /// </summary>
        public static readonly RoutedCommand ApplyDeratingCommand = new RoutedCommand();

        /// <summary>
        /// Slider values as they stood at load; CanExecuteApplyDeratingCommandHandler compares the
        /// live sliders against these.
        /// </summary>
        double mPrevAcWiring;
        double mPrevDcWiring;
        double mPrevDiodesAndConnections;
        double mPrevMismatch;
        double mPrevPvModuleNameplateDcRating;
        double mPrevSoiling;
        double mPrevSystemAvailability;
        /// <summary>
        /// Passed unchanged into DeratingDoCommand, so it must be set before OK is pressed.
        /// </summary>
        Scenario mScenario;

        public DeratingFactorView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(DeratingFactorView_Loaded);
            mStdDlgBtns.OkBtn.Click += new RoutedEventHandler(OkBtn_Click);
            this.CommandBindings.Add(new CommandBinding(ApplyDeratingCommand,
                                                        ApplyDeratingCommandHandler,
                                                        CanExecuteApplyDeratingCommandHandler));
            // OK's IsEnabled follows dummyBtn's IsEnabled, not the command directly, so enabling
            // OK depends on dummyBtn being wired to the command state in the markup.
            System.Windows.Data.Binding isEnabledBinding = new System.Windows.Data.Binding("IsEnabled");
            isEnabledBinding.Source = dummyBtn;
            mStdDlgBtns.OkBtn.SetBinding(Button.IsEnabledProperty, isEnabledBinding);

            //add listeners for the derating factor values
            this.mismatch.ValueChanged += new PropertyChangedCallback(MismatchValueChanged);
            this.pvModuleNameplaceDcRating.ValueChanged += new PropertyChangedCallback(PvModuleNameplaceDcRatingValueChanged);
            this.diodesAndConnections.ValueChanged += new PropertyChangedCallback(DiodesAndConnectionsValueChanged);
            this.dcWiring.ValueChanged += new PropertyChangedCallback(DcWiringValueChanged);
            this.acWiring.ValueChanged += new PropertyChangedCallback(AcWiringValueChanged);
            this.soiling.ValueChanged += new PropertyChangedCallback(SoilingValueChanged);
            this.systemAvailability.ValueChanged += new PropertyChangedCallback(SystemAvailabilityValueChanged);
        }     
        
        public Scenario Scenario
        {
            get { return mScenario; }
            set { mScenario = value; }
        }
                
        /// <summary>
        /// Each slider's Value must carry a binding, because GetBindingExpression returns null
        /// without one and UpdateTarget would then throw.
        /// </summary>
        void DeratingFactorView_Loaded(object sender, RoutedEventArgs e)
        {
            //this makes the textboxes update
            BindingExpression binding = mismatch.GetBindingExpression(NumericEntryAndSlider.ValueProperty);                        
            binding.UpdateTarget();
            binding = pvModuleNameplaceDcRating.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();
            binding = diodesAndConnections.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();
            binding = dcWiring.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();
            binding = acWiring.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();
            binding = soiling.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();
            binding = systemAvailability.GetBindingExpression(NumericEntryAndSlider.ValueProperty);
            binding.UpdateTarget();

            //cache these values incase user cancels
            DeratingFactorViewModel vm = (DeratingFactorViewModel)this.DataContext;
            // These are read after the sliders were pulled from the same view model, so slider and
            // cache start equal and the apply command starts disabled.
            mPrevAcWiring = vm.AcWiring;
            mPrevDcWiring = vm.DcWiring;
            mPrevDiodesAndConnections = vm.DiodesAndConnections;
            mPrevMismatch = vm.Mismatch;
            mPrevPvModuleNameplateDcRating = vm.PvModuleNameplateDcRating;
            mPrevSoiling = vm.Soiling;
            mPrevSystemAvailability = vm.SystemAvailability;
            
            //-- Get and set inverter efficiency related properties
            //textblock will simply display the efficiency when there is only 1 inverter selected
            if (vm.PvInverters.Count == 1 ||
                ContainsIdenticalInverters(vm.PvInverters))
            {
                // Chosen for one inverter, or several with the same manufacturer and model, which
                // share one efficiency; a value of 96 shows as 0.96.
                mInverterDisplay.Text = ((double)vm.PvInverters[0].Definition.EtaWeightedEff.Value / 100).ToString();
            }
            //textblock will contain string that says "Multiple Inverters Selected" and the efficiences will be displayed in tooltip
            else
            {
                // Reached with no inverters at all when the count is zero, which
                // ContainsIdenticalInverters reports as false, giving the not-available text.
                if (vm.PvInverters.Count > 1)
                {
                    mInverterToolTip.Visibility = Visibility.Visible;                    
                    // The main text shows only the first inverter's value and the tooltip lists
                    // all of them.
                    mInverterDisplay.Text = ManagedLocale.Locale.FormatString("DERATING_FACTOR_MULTIPLE_INVERTERS", 1, ((double)vm.PvInverters[0].Definition.EtaWeightedEff.Value / 100).ToString() + "%");

                    string inverterEfficiencesAsString = string.Empty;
                    for(int i = 0; i < vm.PvInverters.Count; i++)
                    {
                        // One line per inverter, numbered from 1, with newlines only between lines
                        // so the tooltip has no trailing blank line.
                        inverterEfficiencesAsString += ManagedLocale.Locale.FormatString("Inverter {0} {1}%", i + 1, ((double)vm.PvInverters[i].Definition.EtaWeightedEff.Value / 100).ToString());
                        if (i != vm.PvInverters.Count - 1)
                            inverterEfficiencesAsString += System.Environment.NewLine;
                    }

                    mInverterToolTip.ToolTip = inverterEfficiencesAsString;                   
                }
                else
                {
                    mInverterDisplay.Text = ManagedLocale.Locale.LoadString("NOT AVAILABLE");
                }
            }
        }

        /// <summary>
        /// All seven value-changed handlers do the same thing, so the preview stays current
        /// whichever slider moves.
        /// </summary>
        void SystemAvailabilityValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();                        
        }

        void SoilingValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();            
        }

        void AcWiringValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();            
        }

        void DcWiringValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();            
        }

        void DiodesAndConnectionsValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();            
        }

        void PvModuleNameplaceDcRatingValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateDeratingFactorPreview();            
        }

        void OkBtn_Click(object sender, RoutedEventArgs e)
        {            
            //Invoke the apply derating factor command
            ApplyDeratingCommand.Execute(null, this);
        }

        void CanExecuteApplyDeratingCommandHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            // Exact double equality is used, so dragging a slider away and back to the exact
            // cached value disables OK again.
            e.CanExecute = 
                mPrevMismatch != (double)mismatch.Value ||
                mPrevPvModuleNameplateDcRating != (double)pvModuleNameplaceDcRating.Value ||
                mPrevDiodesAndConnections != (double)diodesAndConnections.Value ||
                mPrevDcWiring != (double)dcWiring.Value ||
                mPrevAcWiring != (double)acWiring.Value ||
                mPrevSoiling != (double)soiling.Value ||
                mPrevSystemAvailability != (double)systemAvailability.Value;            
        }

        void ApplyDeratingCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Argument order differs from the slider order on screen: nameplate rating comes
            // first, then mismatch.
            DoCommand.Invoke(new DeratingDoCommand(Scenario,
                                      (double)pvModuleNameplaceDcRating.Value,
                                      (double)mismatch.Value,
                                      (double)diodesAndConnections.Value,
                                      (double)dcWiring.Value,
                                      (double)acWiring.Value,
                                      (double)soiling.Value,
                                      (double)systemAvailability.Value
                                      ));
        }

        /// <summary>
        /// Identity is judged only by manufacturer and model strings; two distinct instances with
        /// equal strings count as identical. The first element is compared against itself in All,
        /// which is harmless.
        /// </summary>
        static bool ContainsIdenticalInverters(ObservableCollection<PvInverter> pvInverters)
        {
            if (pvInverters.Count == 0)
                return false;
            if (pvInverters.Count == 1)
                return true;

            string manufacturer = pvInverters[0].Definition.Manufacturer;
            string model = pvInverters[0].Definition.Model;

            return pvInverters.All(pvInverter => pvInverter.Definition.Manufacturer == manufacturer &&
                                                 pvInverter.Definition.Model == model);
        }

        /// <summary>
        /// Recomputed in full on every slider change. The preview is the average inverter
        /// efficiency times all seven factors, so for example 0.96 times six factors of 0.98 gives
        /// about 0.85. The number is scaled by 100 before the percent sign is added.
        /// </summary>
        void UpdateDeratingFactorPreview()
        {           
            DeratingFactorViewModel viewModel = (DeratingFactorViewModel)this.DataContext;
            deratingFactorPreview.Text = String.Format("{0:0.00}%", 100 * viewModel.ComputeInverterEfficencyAverage() *
                                                               (double)mismatch.Value *
                                                               (double)pvModuleNameplaceDcRating.Value *
                                                               (double)diodesAndConnections.Value *
                                                               (double)dcWiring.Value *
                                                               (double)acWiring.Value *
                                                               (double)soiling.Value *
                                                               (double)systemAvailability.Value);
            // The tooltip is collapsed in the same cases where Loaded shows a single efficiency,
            // and it is rebuilt as a new string on each call.
            if(viewModel.PvInverters.Count <= 1 ||
               ContainsIdenticalInverters(viewModel.PvInverters))
            {
                mOverallDerateFactorToolTip.Visibility = Visibility.Collapsed;
            }
            else
            {
                string efficiencies = ManagedLocale.Locale.FormatString("Inverters{0}Efficiency", Environment.NewLine);
                efficiencies += "    Derate Factor";
                efficiencies += Environment.NewLine;
                for (int i = 0; i < viewModel.PvInverters.Count; i++)
                {
                    efficiencies += "        ";
                    // Each inverter's own efficiency, a percentage, is multiplied by the same
                    // seven factors and shown to two decimals.
                    efficiencies += ManagedLocale.Locale.FormatString("Inverter {0} {1}%", i + 1, string.Format("{0:0.00}", ((double)viewModel.PvInverters[i].Definition.EtaWeightedEff.Value *
                                                                                        (double)mismatch.Value *
                                                                                        (double)pvModuleNameplaceDcRating.Value *
                                                                                        (double)diodesAndConnections.Value *
                                                                                        (double)dcWiring.Value *
                                                                                        (double)acWiring.Value *
                                                                                        (double)soiling.Value *
                                                                                        (double)systemAvailability.Value)));
                    if(i != viewModel.PvInverters.Count - 1)
                        efficiencies += Environment.NewLine;
                }
                mOverallDerateFactorToolTip.ToolTip = efficiencies;
            }
        }        

        void MismatchValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //update Derating Factor Prview textbox            
            UpdateDeratingFactorPreview();
        }        

        /// <summary>
        /// Setting Handled in finally stops the navigate event from routing further whether the
        /// browser started or the error box was shown.
        /// </summary>
        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Launching the URI through Process.Start hands it to the system's default
                // handler; any failure is caught and reported with the URI and the exception
                // message.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ManagedLocale.Locale.FormatString("DERATING_FACTOR_UNABLE_OPEN_BROWSER", Environment.NewLine, e.Uri.AbsoluteUri, ex.Message),
                                ManagedLocale.Locale.LoadString("Open Browser Error"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Error);
            }
            finally
            {
                e.Handled = true;
            }
        }
    }
}
