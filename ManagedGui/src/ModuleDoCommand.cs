using System.Collections.Generic;


using System.Windows;

using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Base for commands that act on a set of PV modules within a scenario.
    /// </summary>
    public abstract class ModuleDoCommand : ScenarioDoCommand
    {
        #region fields

        /// <summary>
        /// The module the command references
        /// </summary>
        protected List<PvModule> mModules;


        /// <summary>
        /// Class to hold a transplacement of modules
        /// </summary>
        protected class NewOldLocPair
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
        /// <param name="modules"></param>
        /// <param name="s"></param>
        protected ModuleDoCommand(List<PvModule> modules, Scenario s)
            : base(s)
        {
            // The empty list is replaced by the caller's list on the next line, so the command
            // shares that list rather than copying it.
            mModules = new List<PvModule>();
            mModules = modules;
        }

        #endregion
    }
}
