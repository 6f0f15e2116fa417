/*
 * Records the removal of a skyline shading from a layout plane as an undoable step. Do deletes the
 * stored shading from the plane. Undo adds that same stored reference back instead of building a
 * new one, and redo deletes it again.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class DeleteSkyShadeDoCommand : ScenarioDoCommand
    {
        #region fields

        private PvSkylineShading mPvSkylineShading;
        private PvLayoutPlane mPvLayoutPlane;

        #endregion

        #region constructor

        public DeleteSkyShadeDoCommand(PvSkylineShading pvSkylineShading, PvLayoutPlane pvLayoutPlane, Scenario s)
            : base(s)
        {
            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorDeleteSkyline");
            mPvSkylineShading = pvSkylineShading;
            mPvLayoutPlane = pvLayoutPlane;
        }

        #endregion

        #region public method
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mPvLayoutPlane.DeleteSkyShading(mPvSkylineShading);

            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mPvLayoutPlane.AddSkyShading(mPvSkylineShading);

            base.OnPerformUndo();
        }
        #endregion

    }
}
