using ManagedCore;
using ManagedLocale;


namespace ManagedGui
{
    /// <summary>
    /// Represents the NoModuleZone(Keep-out Zone) height changing command.
    /// </summary>
    public class NoModuleZoneHeightCommand : ScenarioDoCommand
    {
        //original height
        private readonly double mOriginalHeight;
        //the new height
        private double mNewHeight;
        //the NoModuleZone object being changed
        private readonly NoModuleZone mNoModuleZone;


        /// <summary>
        /// Creates a command for changing height of a NoModuleZone object.
        /// </summary>
        /// <param name="noModuleZone">The NoModuleZone object to change height</param>
        /// <param name="height">The height of the object to be changed to</param>
        /// <param name="s">Scenario</param>
        public NoModuleZoneHeightCommand(NoModuleZone noModuleZone, double height, Scenario s)
            : base(s)
        {
           
            mNoModuleZone = noModuleZone;
            // The height is read when the command is created, so undo returns to the height before
            // this command, or before the first of several merged commands.
            mOriginalHeight = mNoModuleZone.Height;
            mNewHeight = height;
            Title = Locale.LoadString("LOC_GUI_NO_MODULE_ZONE_HEIGHT_CMD");
        }

  
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">true if the execution is for redo; false for do.</param>
        /// <param name="canUndo">true if the action taken will be undo-able.</param>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mNoModuleZone.Height = mNewHeight;

            base.OnPerformDo(isRedo, canUndo);
        }

        /// <summary>
        /// Undoes execution of the command.
        /// </summary>
        protected override void OnPerformUndo()
        {
            mNoModuleZone.Height = mOriginalHeight;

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
            // The cast is not null-checked and relies on the caller passing a command of the same
            // type.
            NoModuleZoneHeightCommand previousCommand = existingStackCommand as NoModuleZoneHeightCommand;

            //Can only combine commands so two commands on same object.
            if (mNoModuleZone != previousCommand.mNoModuleZone) return false;
            // The earlier command keeps its original height and takes the latest height, so
            // consecutive resizes of the same zone are undone in one step.
            previousCommand.mNewHeight = this.mNewHeight;

            return true;
        }
    }
}
