using System;
using System.Collections.Generic;

using System.Linq;

using System.Windows;



using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Modify the location of the no module zones
    /// Stack of commands and list of old and new zones
    /// </summary>
    public class MoveNoModuleZoneCommand : ScenarioDoCommand
    {
        #region fields

        /// <summary>
        /// List of zones passed in constructor
        /// We store the dictionary in a separate field to make it easier to merge commands
        /// </summary>
        private List<NoModuleZone> mZones;

        /// <summary>
        /// Stock of new and old locations *NOTE: new is only the initial new loc
        /// </summary>
        private Dictionary<NoModuleZone, NewOldLocPair> mStack;

        /// <summary>
        /// Holds the new and old location of a zone
        /// </summary>
        private class NewOldLocPair
        {
            public Point mOldLocPt;
            public Point mNewLocPt;

            public NewOldLocPair(Point newLoc, Point oldLoc)
            {
                this.mNewLocPt = newLoc;
                this.mOldLocPt = oldLoc;
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="noModuleZones">List of zones to move</param>
        /// <param name="newLocs">List of new locations</param>
        public MoveNoModuleZoneCommand(List<NoModuleZone> noModuleZones, List<Point> newLocs, Scenario s)
                                      : base(s)
        {
            // Each zone is keyed once; a zone listed twice makes Add throw. newLocs must have at
            // least as many entries as noModuleZones, matched by index.
            mStack = new Dictionary<NoModuleZone, NewOldLocPair>();

            for (int i = 0; i < noModuleZones.Count; i++)
            {
                // The old location is the zone's Center at construction time, so the command must
                // be built before the zone is moved.
                mStack.Add(noModuleZones[i], new NewOldLocPair(newLocs[i], noModuleZones[i].Center));
            }

            // The caller's list is kept as is, not copied, and is compared item by item when
            // merging.
            mZones = noModuleZones;
        }        

        #endregion

        #region overrides

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Setting Center on each zone moves it; zones keep their order only by dictionary key,
            // not by mZones.
            foreach (NoModuleZone key in mStack.Keys)
            {
                key.Center = mStack[key].mNewLocPt;
            }

            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            // Undo restores each zone to the Center recorded when this command was built, so
            // merged moves undo in one step.
            foreach (NoModuleZone key in mStack.Keys)
            {
                key.Center = mStack[key].mOldLocPt;
            }

            base.OnPerformUndo();
        }

        /// <summary>
        /// See documentation for DoCommand.CombineConsecutive
        /// </summary>
        /// <param name="existingStackCommand"></param>
        /// <returns></returns>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            // Merging happens only if both commands hold the same zones in the same order; the
            // existing command keeps its old locations.
            MoveNoModuleZoneCommand mnmc = existingStackCommand as MoveNoModuleZoneCommand;
            bool sameSet = true;

            if (mnmc.mZones.Count != mZones.Count)
            {
                sameSet = false;
            }
            else if (mnmc.mZones.Count == mZones.Count)
            {
                for (int i = 0; i < mnmc.mZones.Count; i++)
                {
                    if (mnmc.mZones[i] != mZones[i])
                    {
                        sameSet = false;
                        break;
                    }
                }
            }

            if (sameSet)
            {
                //Update new locations to mostrecent
                foreach (NoModuleZone key in mnmc.mStack.Keys)
                {
                    // Only the new location is carried over, so one undo goes back to where the
                    // first move started.
                    mnmc.mStack[key].mNewLocPt = mStack[key].mNewLocPt; 
                }
                return true;
            }

            return false;
        }        

        #endregion

    }
}
