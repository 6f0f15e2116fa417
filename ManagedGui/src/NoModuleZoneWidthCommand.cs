using ManagedCore;
using ManagedLocale;


namespace ManagedGui
{
    /// <summary>
    /// Represents the NoModuleZone(Keep-out Zone) width changing command.
    /// </summary>
    public class NoModuleZoneWidthCommand : ScenarioDoCommand
    {
        //original width
        private readonly double mOriginalWidth;

        //the new width
        private double mNewWidth;

        //the NoModuleZone object being changed
        private readonly NoModuleZone mNoModuleZone;


        /// <summary>
        /// Creates a command to change width of a NoModuleZone object.
        /// </summary>
        /// <param name="noModuleZone">The NoModuleZone object to change width</param>
        /// <param name="width">The size to be changed to</param>
        /// <param name="s">Scenario</param>
        public NoModuleZoneWidthCommand(NoModuleZone noModuleZone, double width, Scenario s)
            : base(s)
        {
            mNoModuleZone = noModuleZone;
            // The width is read when the command is created, and undo returns to this value even
            // if several width edits are merged into this command.
            mOriginalWidth = mNoModuleZone.Width;
            mNewWidth = width;
            Title = Locale.LoadString("LOC_GUI_NO_MODULE_ZONE_WIDTH_CMD");
        }

  
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">true if the execution is for redo; false for do.</param>
        /// <param name="canUndo">true if the action taken will be undo-able.</param>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mNoModuleZone.Width = mNewWidth;

            base.OnPerformDo(isRedo, canUndo);
        }

        /// <summary>
        /// Undoes execution of the command.
        /// </summary>
        protected override void OnPerformUndo()
        {
            mNoModuleZone.Width = mOriginalWidth;

            base.OnPerformUndo();
        }

        /// <summary>
        /// Combines the latest command to the existing command stack's consecutive
        /// command (if the commands are of the same type).
        /// </summary>
        /// <param name="existingStackCommand">Existing stack command.</param>
        /// <returns>true if combining is done; false otherwise.</returns>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            // This cast is not null-checked and relies on the base class only offering a command
            // of the same type.
            NoModuleZoneWidthCommand previousCommand = existingStackCommand as NoModuleZoneWidthCommand;

            //Can only combine commands so two commands on same object.
            if (mNoModuleZone != previousCommand.mNoModuleZone) return false;
            // The earlier command keeps its original width and takes the latest width, so a run of
            // resizes on one zone becomes one undo step. The title stays fixed because it does not
            // mention any value.
            previousCommand.mNewWidth = this.mNewWidth;

            return true;
        }
    }
}
