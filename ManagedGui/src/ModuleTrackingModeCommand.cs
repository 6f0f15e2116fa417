/*
 * Records a change of a layout plane's ModuleTrackingMode as an undoable step. The plane's mode is
 * saved when the command is built; do assigns the new mode and undo assigns the saved one. Unlike
 * the range command, this class overrides no merging method.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;


namespace ManagedGui
{
    /// <summary>
    /// Command for ModuleTrackingMode
    /// </summary>
    public class ModuleTrackingModeCommand : ScenarioDoCommand
    {
        #region fields

        private ModuleTrackingMode mOldValue;
        private ModuleTrackingMode mNewValue;
        private PvLayoutPlane mLayoutPlane;

        #endregion

        #region constructor

        public ModuleTrackingModeCommand(ModuleTrackingMode newValue, PvLayoutPlane plane, Scenario s)
                                : base(s)
        {
            mLayoutPlane = plane;
            // Read at construction, so the command must be built before the mode is set on the
            // plane.
            mOldValue = mLayoutPlane.ModuleTrackingMode;
            mNewValue = newValue;

            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorModuleTrackingModeCmd");

        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.ModuleTrackingMode = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mLayoutPlane.ModuleTrackingMode = mOldValue;
            base.OnPerformUndo();
        }
        #endregion
    }
}
