/*
 * Runs a background simulation thread for one Scenario and reports its progress as status changes
 * posted to a WPF dispatcher. Callers mark parts of the model dirty inside a suspend/resume
 * bracket. The thread parks at a wait handle between passes and wakes when a start or resume
 * signals it. It then turns dirty flags into Processing statuses and rebuilds per-plane insolation
 * colour maps. Suspension is counted so brackets nest, and only the outermost suspend blocks until
 * the thread is parked. The status properties keep two manual-reset events in step so other
 * threads can wait for AC completion or an incomplete system.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using PvEngineInterface;
using BelroVel;

namespace ManagedCore
{
	public partial class ScenarioSimulator : PropertyChangeNotifier<ScenarioSimulator>
	{
		#region public Types

		/// <summary>
		/// Kinds of check result a SystemWarningInfo carries; the first twelve pair each limit
		/// breach with a matching No...Specified value for when that limit is absent.
		/// </summary>
		public enum SystemWarning
		{
			MinVNotMet,
			MaxVExceeded,
			MaxVocExceeded,
			MaxPowerExceeded,
			MaxCurrentExceeded,
			MaxPowerAcExceeded,
			NoMinVSpecified,
			NoMaxVSpecified,
			NoMaxVocSpecified,
			NoMaxPowerSpecified,
			NoMaxPowerAcSpecified,
			NoMaxCurrentSpecified,
			StringsMismatched,
			// The warnings the GUI's inverter tooltips and visibility converters name.
			DC_STRING_MIN_AC_OPERATING_POWER_HIGH_WARNING,
			ERROR_COMPONENT_ABERRANT_CE_EFFICIENCY,
			ERROR_COMPONENT_CE_EFFICIENCY_IN_POWERLEVEL,
			ERROR_COMPONENT_SURGE,
			ERROR_COMPONENT_VMP_TOO_LARGE,
			ERROR_G01_VS_G98_INCOMPLETE_InverterVoltageCurve,
			TEMP_DIFFERENCE_WARNING,
			TooFewDcConnectionsOnInverter,
			TooFewStringsOnDcConnection,
			TooLowModuleCount,
			TooManyDcConnectionsOnSameInverter,
			TooManyModulesOnSameString,
			TooManyStringsOnSameDcConnection,
			VDC_BALANCE_VIOLATION_ALL_POWER_LEVELS,
			WARNING_COMPONENT_SURGE,
			WARNING_COMPONENT_VDC_VIOLATION_ALL_POWER_LEVELS
		}

		public enum DesignWarning
		{
			InverterError
		}

		public enum Status
		{
			Processing   = 0,     // The default, fully dirty state of the system.
			Complete     = 1      // The AC systemAc output is generated.
		}

		public enum SystemStatuses
		{
			PvSystemOk          = 0,
			PvSystemIncomplete  = 1
		}

		/// <summary>
		/// Immutable record of one warning with the measured value, the limit it was checked
		/// against and the temperature; the single-argument constructor leaves all three at zero.
		/// </summary>
		public class SystemWarningInfo
		{
			private readonly SystemWarning error;
			private readonly double limit;
			private readonly double temp;
			private readonly double value;

			public SystemWarningInfo(SystemWarning error, double value, double limit, double temp)
			{
				this.error = error;
				this.value = value;
				this.limit = limit;
				this.temp = temp;
			}

			public SystemWarningInfo(SystemWarning error)
			{
				this.error = error;
				value = 0;
				limit = 0;
			}

			public SystemWarning Error
			{
				get { return error; }
			}

			public double Value
			{
				get { return value; }
			}

			public double Limit
			{
				get { return limit; }
			}

			public double Temp
			{
				get { return temp; }
			}
		}

		public class DesignWarningInfo
		{
			private readonly DesignWarning errorField;
			private readonly string errorContentField;

			public DesignWarningInfo(DesignWarning error, string errorContent)
			{
				errorField = error;
				errorContentField = errorContent;
			}

			public DesignWarning Error
			{
				get { return errorField; }
			}

			public string ErrorContent
			{
				get { return errorContentField; }
			}
		}

		public delegate void ResultsStateChangeEventHandler(ResultsStateChangeEventArgs e);

		/// <summary>
		/// Snapshot of the simulator's state handed to ResultsStateChangeEvent handlers; the
		/// parameterless form describes an incomplete system with nothing computed.
		/// </summary>
		public class ResultsStateChangeEventArgs : EventArgs
		{
			private readonly Status acStatus;
			private readonly Collection<DesignWarningInfo> designWarningInfos;
			private readonly MgSunYear<float> hourlyAcOutput;
			private readonly Status insolationColorMapStatus;
			private readonly Dictionary<PvLayoutPlane, PvLayoutPlane.InsolMapBmpInfo> layoutPlaneInsolMap;
			private readonly Scenario scenario;
			private readonly SystemStatuses systemStatus;

			public ResultsStateChangeEventArgs()
			{
				scenario = null;
				systemStatus = SystemStatuses.PvSystemIncomplete;
				acStatus = Status.Processing;
				designWarningInfos = null;
				insolationColorMapStatus = Status.Processing;
				hourlyAcOutput = null;
				layoutPlaneInsolMap = null;
			}

			/// <summary>
			/// Stores the references as given, so the warning collection and the map dictionary are
			/// the same objects the simulator holds.
			/// </summary>
			public ResultsStateChangeEventArgs(Scenario s, SystemStatuses systemStatus, Status acStatus,
											   Collection<DesignWarningInfo> designWarningInfos,
											   Status insolationColorMapStatus, MgSunYear<float> result,
											   Dictionary<PvLayoutPlane, PvLayoutPlane.InsolMapBmpInfo> insolMaps)
			{
				scenario = s;
				this.systemStatus = systemStatus;
				this.acStatus = acStatus;
				this.designWarningInfos = designWarningInfos;
				this.insolationColorMapStatus = insolationColorMapStatus;
				hourlyAcOutput = result;
				layoutPlaneInsolMap = insolMaps;
			}

			public Scenario Scenario
			{
				get { return scenario; }
			}

			public SystemStatuses SystemStatus
			{
				get { return systemStatus; }
			}

			public Status AcStatus
			{
				get { return acStatus; }
			}

			public Collection<DesignWarningInfo> DesignWarningInfos
			{
				get { return designWarningInfos; }
			}

			public Status InsolationColorMapStatus
			{
				get { return insolationColorMapStatus; }
			}

			public MgSunYear<float> HourlyAcOutput
			{
				get { return hourlyAcOutput; }
			}

			public Dictionary<PvLayoutPlane, PvLayoutPlane.InsolMapBmpInfo> LayoutPlaneInsolMap
			{
				get { return layoutPlaneInsolMap; }
			}
		} // end class ResultsStateChangeEventArgs

		#endregion

		#region private Members

		/// <summary>
		/// Kept signalled while acStatus is Complete; WaitForAcCompleteOrSysIncomplete waits on it.
		/// </summary>
		private readonly ManualResetEvent acComplete;
		private readonly PvSimulatorEngine engine;
		private readonly Collection<DesignWarningInfo> designWarningInfos;
		private readonly Scenario model;
		/// <summary>
		/// Set by the simulation thread each time it parks at the top of its loop; SuspendSimulator
		/// waits on it.
		/// </summary>
		private readonly AutoResetEvent threadLocked;
		private readonly AutoResetEvent threadSignalChange;
		/// <summary>
		/// Kept signalled while systemStatus is PvSystemIncomplete.
		/// </summary>
		private readonly ManualResetEvent sysIncomplete;
		private Status acStatus = Status.Processing;
		private IPvSimulation engineOverride;
		private DispatcherObject threadDispatcher;
		private bool debugForceDumpOnPrimaryInput = false;
		private string pathForDumpOnHourlyOutputChange = "";
		private string pathForDumpOnPrimaryInput = "";
		private string pathForDumpOnPrimaryOutput = "";
		private string pathForDumpOnSecondaryOutput = "";
		private DateTime? showHourlyShadingOn = null;
		private Status insolationColorMapStatus = Status.Processing;
		/// <summary>
		/// Starts true, as systemDirty does, so the first pass after StartSimulator resets both
		/// statuses and builds the maps.
		/// </summary>
		private bool insolationIsDirty = true;
		private Dictionary<PvLayoutPlane, PvLayoutPlane.InsolMapBmpInfo> insolMaps;
		/// <summary>
		/// Polled by the simulation thread between steps and passed to plane map creation as its
		/// abort check.
		/// </summary>
		private bool mustSuspendSimulation = false;
		private Thread simulationThread;
		/// <summary>
		/// Nesting depth of suspend brackets; only the step from 0 to 1 blocks, and only the return
		/// to 0 wakes the thread.
		/// </summary>
		private int suspendCount = 0;
		private bool systemDirty = true;
		/// <summary>
		/// Defaults to PvSystemOk, the enum's zero value.
		/// </summary>
		private SystemStatuses systemStatus;
		private bool threadExitRequest = false;
		private MgSunYear<float> hourlyAcOutput;
		private ResultsStateChangeEventHandler resultsStateChangeEvent;
		#endregion

		#region public Members

		/// <summary>
		/// All wait handles start unsignalled; no thread runs until StartSimulator.
		/// </summary>
		public ScenarioSimulator(Scenario s)
		{
			acComplete = new ManualResetEvent(false);
			engine = new PvSimulatorEngine();
			designWarningInfos = new Collection<DesignWarningInfo>();
			threadLocked = new AutoResetEvent(false);
			threadSignalChange = new AutoResetEvent(false);
			sysIncomplete = new ManualResetEvent(false);
			model = s;
			engineOverride = engine;
		}

		public DateTime? DebugShowHourlyShading
		{
			get { return showHourlyShadingOn; }
			set
			{
				// Suspending first keeps the thread from reading the value mid-pass; the resume
				// then wakes it to redraw the maps.
				using (new Suspender(this))
				{
					showHourlyShadingOn = value;
					insolationIsDirty = true;
				}
			}
		}


		public SystemStatuses SystemStatus
		{
			get { return systemStatus; }
			internal set
			{
				systemStatus = value;
				// A system that is not OK cannot have finished AC output, so the AC state drops to
				// Processing; the field is set directly so only one state change is raised.
				if (systemStatus != SystemStatuses.PvSystemOk)
				{
					acStatus = Status.Processing;
					acComplete.Reset();
				}
				if (systemStatus == SystemStatuses.PvSystemIncomplete) this.sysIncomplete.Set();
				else this.sysIncomplete.Reset();
				RaiseSimulatorStateChanged();
			}
		}

		public Status AcStatus
		{
			get { return acStatus; }
			internal set
			{
				acStatus = value;
				if (acStatus == Status.Complete) acComplete.Set();
				else acComplete.Reset();
				RaiseSimulatorStateChanged();
			}
		}

		public Status InsolationColorMapStatus
		{
			get { return insolationColorMapStatus; }
			internal set
			{
				insolationColorMapStatus = value;
				RaiseSimulatorStateChanged();
			}
		}

		public DispatcherObject ControllerThreadDispatcher
		{
			get { return threadDispatcher; }
			set { threadDispatcher = value; }
		}

		public event ResultsStateChangeEventHandler ResultsStateChangeEvent
		{
			// Synchronized accessors lock on this instance, so subscriptions made from different
			// threads are not lost.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { resultsStateChangeEvent += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { resultsStateChangeEvent -= value; }
		}

		public void SetEngineOverride(IPvSimulation engineOverride)
		{
			// Passing null restores the built-in engine.
			if (null == engineOverride) this.engineOverride = engine;
			else this.engineOverride = engineOverride;
		}

		public void SetEverythingDirty()
		{
			using (Suspender s = new Suspender(this))
			{
				systemDirty = true;
				insolationIsDirty = true;
				// Besides the two flags, each layout plane of the mounting model, when one exists,
				// is marked insolation-dirty.
				if (null != model && null != model.MountingModel)
				{
					foreach (PvLayoutPlane plane in model.MountingModel.PvLayoutPlanes)
					{
						plane.SetInsolationDirty();
					}
				}
			}
		}

		public void SetSystemDirty()
		{
			using (new Suspender(this))
			{
				systemDirty = true;
			}
		}

		public void SetDumpDebug(string path, string pathShading, string pathLimits, string pathModPos)
		{
			using (new Suspender(this))
			{
				pathForDumpOnPrimaryInput = path;
				pathForDumpOnHourlyOutputChange = pathShading;
				pathForDumpOnPrimaryOutput = pathLimits;
				pathForDumpOnSecondaryOutput = pathModPos;
				// This nests a second Suspender; with suspendCount already 1 it only counts up and
				// down, so it neither blocks nor wakes the thread early.
				SetSystemDirty();
				debugForceDumpOnPrimaryInput = true;
			}
		}

		/// <summary>
		/// Assigns the fields directly rather than through the properties, so exactly one state
		/// change is raised; the wait handles are kept in step as the properties keep them.
		/// </summary>
		public void SetStatuses(SystemStatuses sysStat, Status acStat, Status insStat)
		{
			systemStatus = sysStat;
			acStatus = acStat;
			insolationColorMapStatus = insStat;
			if (acStatus == Status.Complete) acComplete.Set();
			else acComplete.Reset();
			if (systemStatus == SystemStatuses.PvSystemIncomplete) sysIncomplete.Set();
			else sysIncomplete.Reset();
			RaiseSimulatorStateChanged();
		}

		public void StartSimulator()
		{
			// Each inverter is checked before the thread exists, as ResumeSimulator does after
			// every outermost resume.
			model.RefreshStringAdnorners = true;
			foreach (PvInverter inv in model.PvInverters)
			{
				inv.PerformElectricalChecks();
			}

			threadExitRequest = false;
			simulationThread = new Thread(SimulationThread) {Name = "SimulationThread"};
			simulationThread.Start();
			// Need to kick start the first simulation pair...
			threadSignalChange.Set();
		}

		public void StopSimulator()
		{
			// Suspending first waits until the thread is parked, so it reads the exit flag on its
			// next wake, which the resume then signals. Requires a prior StartSimulator, since
			// simulationThread is used directly.
			SuspendSimulator();
			threadExitRequest = true;
			ResumeSimulator();
			// The thread gets five seconds to return before it is aborted.
			if (!simulationThread.Join(5000))
				simulationThread.Abort();
			simulationThread = null;
		}

		public void SuspendSimulator()
		{
			// Before StartSimulator and after StopSimulator this does nothing, so a Suspender also
			// works on a stopped simulator.
			if (null == simulationThread) return;

			++suspendCount;
			// Inner suspends only count; the outermost one already waited.
			if (suspendCount > 1) return;
			mustSuspendSimulation = true;
			// Blocks until the thread sets threadLocked at the top of its loop, either while idle
			// or after it sees mustSuspendSimulation at a checkpoint and continues.
			threadLocked.WaitOne();
		}

		/// <summary>
		/// Suspends the simulator until the returned Suspender is disposed.
		/// </summary>
		public Suspender Suspend()
		{
			return new Suspender(this);
		}

		public void ResumeSimulator()
		{
			if (null == simulationThread) return;
			--suspendCount;
			// Only the outermost resume reruns electrical checks, clears the suspend flag and
			// wakes the thread for a pass over whatever became dirty.
			if (suspendCount == 0)
			{
				model.RefreshStringAdnorners = true;
				foreach (PvInverter inv in model.PvInverters)
				{
					inv.PerformElectricalChecks();
				}
				mustSuspendSimulation = false;
				threadSignalChange.Set();
			}
		}

		public void WaitForAcCompleteOrSysIncomplete(int timeout)
		{
			// Returns on whichever event is signalled first or on timeout; which one is not
			// reported, so callers recheck the status properties.
			WaitHandle.WaitAny(new WaitHandle[] {sysIncomplete, acComplete}, timeout);
		}

		#endregion

		#region private Methods

		private void RaiseSimulatorStateChanged()
		{
			// The snapshot is built on the calling thread and handed to the dispatcher
			// asynchronously; with no subscribers or no ControllerThreadDispatcher nothing is
			// raised.
			if (null != resultsStateChangeEvent)
			{
				ResultsStateChangeEventArgs e = new ResultsStateChangeEventArgs(model, systemStatus, acStatus,
																				designWarningInfos, insolationColorMapStatus,
																				hourlyAcOutput, insolMaps);
				if (null != threadDispatcher)
					threadDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ResultsStateChangeEventHandler(RaiseResultsStateChangeEvent), e);
			}
		}

		private void RaiseResultsStateChangeEvent(ResultsStateChangeEventArgs e)
		{
			// Copying the delegate first keeps an unsubscribe between the check and the call from
			// invoking null.
			ResultsStateChangeEventHandler handler = resultsStateChangeEvent;
			if (null != handler) handler(e);
		}

		private bool SimulationMustBeSuspended()
		{
			return mustSuspendSimulation;
		}

		private void SimulationThread()
		{
			while (true)
			{
				// Tells a waiting SuspendSimulator that the thread is parked; every continue below
				// returns here, so each checkpoint acts as a park point.
				threadLocked.Set();
				threadSignalChange.WaitOne();
				// A signal left over from a pass that nobody suspended must not let a suspend
				// return while this pass runs.
				threadLocked.Reset();
				// Exit is tested before anything else so a stop takes effect on the first wake
				// after StopSimulator sets the flag.
				if (threadExitRequest) return;
				if (SimulationMustBeSuspended()) continue;

				// Statuses are gathered tentatively so the dirty flags can reset either to
				// Processing and publish both with one SetStatuses call.
				Status tAcStatusTentative = AcStatus;
				Status tInsolColorMapStatusTentative = InsolationColorMapStatus;
				bool stateChanged = false;

				if (SimulationMustBeSuspended()) continue;
				if (systemDirty)
				{
					tAcStatusTentative = Status.Processing;
					stateChanged = true;
					// Clearing the flag here means a change arriving during this pass must set it
					// again, which the setters do inside a suspend bracket.
					systemDirty = false;
				}
				if (SimulationMustBeSuspended()) continue;
				if (insolationIsDirty)
				{
					tInsolColorMapStatusTentative = Status.Processing;
					stateChanged = true;
					insolationIsDirty = false;
				}
				if (SimulationMustBeSuspended()) continue;
				if (stateChanged)
				{
					// Make sure we start out with neither AC PowerProductionOutput nor InsolationColorMaps.
					SetStatuses(SystemStatus, tAcStatusTentative, tInsolColorMapStatusTentative);
				}
				if (SimulationMustBeSuspended()) continue;

				// Nothing is left to compute, so the thread parks until the next signal.
				if (AcStatus == Status.Complete && InsolationColorMapStatus == Status.Complete) continue;

				// A true result skips the colour-map step for this pass.
				bool suspendRequested = SimulateReSimulateInsolationColorMaps();
				if (suspendRequested) continue;

				// The loop then parks again; work still at Processing is picked up only when
				// another signal arrives.
				UpdateInsolationColorMapsOrRequestSuspend();
			}
		}

		private void UpdateInsolationColorMapsOrRequestSuspend()
		{
			// Maps are rebuilt only while the status is Processing; a complete set is left as it
			// is.
			if (InsolationColorMapStatus == Status.Processing)
			{
				// A fresh dictionary per attempt means an interrupted build starts over from the
				// first plane.
				insolMaps = new Dictionary<PvLayoutPlane, PvLayoutPlane.InsolMapBmpInfo>();
				foreach (PvLayoutPlane plane in model.MountingModel.PvLayoutPlanes)
				{
					if (SimulationMustBeSuspended()) return;
					// The plane receives the suspend check so it can stop early, along with the
					// optional debug shading time.
					PvLayoutPlane.InsolMapBmpInfo mapBmp = plane.CreateInsolationMapBmp(SimulationMustBeSuspended,
																						showHourlyShadingOn);
					// A null bitmap or a suspend abandons the build with the status still
					// Processing, so a later pass retries.
					if (null == mapBmp) return;
					insolMaps.Add(plane, mapBmp);
				}
				InsolationColorMapStatus = Status.Complete;
			}
		}

		#endregion

		#region public classes

		/// <summary>
		/// Scopes a suspension: construction suspends and Dispose resumes, so a using block
		/// brackets a model change and the thread reruns once the outermost block ends.
		/// </summary>
		public class Suspender : IDisposable
		{
			private readonly ScenarioSimulator simulator;

			public Suspender(ScenarioSimulator simulator)
			{
				this.simulator = simulator;
				this.simulator.SuspendSimulator();
			}

			public void Dispose()
			{
				simulator.ResumeSimulator();
			}
		} // end class Suspender

		#endregion
	} // end class ScenarioSimulator
}
