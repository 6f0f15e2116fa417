/*
 * Exposes a shed roof mounting model's first PV layout plane to the GUI: getters read slope,
 * azimuth and size straight from that plane, and setters send each change through DoCommand as a
 * command object carrying the new value, the plane and the model's parent scenario. Every setter
 * first compares against the current value and issues no command when it is unchanged.
 */
using ManagedCore;
using System.Windows.Media.Media3D;

namespace ManagedGui
{
    public class ShedRoofModelController : MountingModelController
    {
        public ShedRoofModelController(ManagedCore.Mounting3dModel model, ScenarioController parentScenarioController) : base(model, parentScenarioController) { }

        public ShedRoofMountingModel ShedRoofModel
        {
            // Null when the wrapped model is not a ShedRoofMountingModel.
            get { return mModel as ShedRoofMountingModel; }
        }

        public override double SelectedLayoutPlaneSlope
        {
            get { return SelectedLayoutPlane.Slope; }
            set
            {
                // Exact double comparison, so a value differing only by rounding still issues a
                // command.
                if (value != SelectedLayoutPlane.Slope)
                {
                    DoCommand.Invoke(new LayoutPlaneSlopeCommand(value, SelectedLayoutPlane, mModel.ParentScenario));
                }
            }
        }

        public override double ModelAzimuth
        {       
            get { return SelectedLayoutPlane.Azimuth; }
            set
            {
                if (value != SelectedLayoutPlane.Azimuth) 
                {
                    DoCommand.Invoke(new LayoutPlaneAzimuthCommand(value, SelectedLayoutPlane, mModel.ParentScenario));
                }
            }
        }

        public override Size3D LayoutPlaneSize
        {
            get { return SelectedLayoutPlane.Size; }
            set
            {
                // Size3D.Equals compares all three dimensions, so a command is issued if any one
                // of them differs.
                if (!SelectedLayoutPlane.Size.Equals(value))
                {
                    DoCommand.Invoke(new LayoutPlaneSizeCommand(value, SelectedLayoutPlane, mModel.ParentScenario));
                }
            }
        }

        /// <summary>
        /// Getter and setter handle the whole Size3D, not a single length value; the full size goes
        /// to the length command, and the width property below works the same way.
        /// </summary>
        public override Size3D LayoutPlaneLength
        {
            get { return SelectedLayoutPlane.Size; }
            set
            {
                if (!SelectedLayoutPlane.Size.Equals(value))
                {
                    DoCommand.Invoke(new LayoutPlaneSizeLengthCommand(value, SelectedLayoutPlane, mModel.ParentScenario));
                }
            }
        }

        public override Size3D LayoutPlaneWidth
        {
            get { return SelectedLayoutPlane.Size; }
            set
            {
                if (!SelectedLayoutPlane.Size.Equals(value))
                {
                    DoCommand.Invoke(new LayoutPlaneSizeWidthCommand(value, SelectedLayoutPlane, mModel.ParentScenario));
                }
            }
        }
        
        public override PvLayoutPlane SelectedLayoutPlane
        {
            // Always the first plane in the model's list, so this controller assumes the list
            // holds at least one plane.
            get { return mModel.PvLayoutPlanes[0]; }
        }
    }
}
