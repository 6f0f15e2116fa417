/*
 * Records the addition of a skyline shading object to a layout plane as an undoable step. The
 * constructor only stores the plane, name and location. Each do asks the plane to create a shading
 * from the name and location, then adds it to the plane. Undo deletes the instance that the latest
 * do created.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class AddNewSkyShadeDoCommand : ScenarioDoCommand
    {
        #region public struct AddSkyShadeCommandArgs

        /// <summary>
        /// Carries the constructor's inputs: the plane that receives the shading, and the name and
        /// location passed to CreateSkyShading.
        /// </summary>
        public struct AddSkyShadeCommandArgs
        {
            public PvLayoutPlane PvLayoutPlane;
            public Point SkyShadeLocation;
            public string SkyShadeName;
        }

        #endregion
        #region fields

        private PvSkylineShading mNewSkyLineShading;
        private Point mNewSkyLineShadeLoc;
        private string mNewSkyLineShadeName;
        private PvLayoutPlane mPvLayoutPlane;

        #endregion

        #region constructor

        public AddNewSkyShadeDoCommand(AddSkyShadeCommandArgs args, Scenario s)
            : base(s)
        {
            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorAddSkyline");
            mNewSkyLineShadeName = args.SkyShadeName;
            mNewSkyLineShadeLoc = args.SkyShadeLocation;
            mPvLayoutPlane = args.PvLayoutPlane;
        }

        #endregion

        #region public method
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // A new shading is created on every do, including redo, so a redo adds a fresh object
            // rather than the one undo removed; this field always refers to the latest one.
            mNewSkyLineShading = mPvLayoutPlane.CreateSkyShading(mNewSkyLineShadeName, mNewSkyLineShadeLoc);
            mPvLayoutPlane.AddSkyShading(mNewSkyLineShading);

            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mPvLayoutPlane.DeleteSkyShading(mNewSkyLineShading);

            base.OnPerformUndo();
        }
        #endregion

    }
}
