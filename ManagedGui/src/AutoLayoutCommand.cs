/*
 * Records the result of an automatic layout run as one undoable step by switching the current
 * scenario between its own values and those taken from a second scenario. The constructor captures
 * both sides: the first layout plane's azimuth, slope and size, plus the inverter collection and
 * the module and inverter definitions. Do writes the second scenario's values into the current
 * scenario's first plane and into the scenario itself. Undo writes the captured current values
 * back.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Media3D;


using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Command to record mods made by AutoPVC Layout operation
    /// </summary>
    public class AutoLayoutCommand : ScenarioDoCommand
    {
        #region fields
        //Plane whose orientation is changed
        private PvLayoutPlane mPlane;

        //Old/New Plane orientation
        private double[] mAzimuth;
        /// <summary>
        /// Each of these arrays holds two entries: index 0 is the current scenario's value and
        /// index 1 the new scenario's.
        /// </summary>
        private double[] mSlope;
        private Size3D[] mSize;

        //Old/New Module Def
        private ModuleDefinition mOldModDef;
        private ModuleDefinition mNewModDef;

        //Old/New Inverter Def
        private InverterDefinition mOldInvDef;
        private InverterDefinition mNewInvDef;

        //Old/New set of Inverters
        private ObservableCollection<PvInverter> mInverters;
        /// <summary>
        /// The new scenario's inverter collection; do assigns this collection object to the current
        /// scenario and undo assigns mInverters back.
        /// </summary>
        private ObservableCollection<PvInverter> mPvInverters;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="currentScenario"></param>
        /// <param name="newScenario"></param>
        public AutoLayoutCommand(Scenario currentScenario, Scenario newScenario)
            : base(currentScenario)
        {
            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorAutoLayoutCmd");
            mInverters = currentScenario.PvInverters;
            mPvInverters = newScenario.PvInverters;

            //Save orientation so we can restore
            mPlane = currentScenario.MountingModel.PvLayoutPlanes[0];
            

            // Only the plane at index 0 of each scenario is read and restored, so each scenario
            // needs at least one layout plane, and other planes are not captured.
            mSize = new Size3D[]     //assume 1 plane and one is processed
            {
              currentScenario.MountingModel.PvLayoutPlanes[0].Size,       
              newScenario.MountingModel.PvLayoutPlanes[0].Size
            };

            mAzimuth = new double[]   //assume 1 plane and one is processed
            {
              currentScenario.MountingModel.PvLayoutPlanes[0].Azimuth,       
              newScenario.MountingModel.PvLayoutPlanes[0].Azimuth
            };

            mSlope = new double[]    //assume 1 plane and one is processed
            {
              currentScenario.MountingModel.PvLayoutPlanes[0].Slope,       
              newScenario.MountingModel.PvLayoutPlanes[0].Slope
            };

            this.mNewModDef = newScenario.ModuleDefinition;
            this.mOldModDef = currentScenario.ModuleDefinition;

            this.mNewInvDef = newScenario.InverterDefinition;
            this.mOldInvDef = currentScenario.InverterDefinition;
        }

        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Values go into mPlane, the current scenario's own plane object; the new scenario
            // only supplies the values.
            mPlane.Azimuth = mAzimuth[1];
            mPlane.Slope = mSlope[1];
            mPlane.Size = mSize[1];


            // mScenario is the current scenario given to the base constructor, so the swap happens
            // in the current scenario.
            mScenario.PvInverters = mPvInverters;
            mScenario.ModuleDefinition = mNewModDef;
            mScenario.InverterDefinition = mNewInvDef;

            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mPlane.Azimuth = mAzimuth[0];
            mPlane.Slope = mSlope[0];
            mPlane.Size = mSize[0];

            mScenario.PvInverters = mInverters;
            mScenario.ModuleDefinition = mOldModDef;
            mScenario.InverterDefinition = mOldInvDef;

            base.OnPerformUndo();
        }
        #endregion

    }
}
