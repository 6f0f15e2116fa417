using ManagedCore;
using ManagedLocale;


namespace ManagedGui
{
    /// <summary>
    /// Represents the NoModuleZone(Keep-out Zone) rename command
    /// </summary>
    public class RenameNoModuleZoneCommand : ScenarioDoCommand
    {


        //Original name
        private readonly string mOriginalName;

        /// <summary>
        /// No module zone
        /// </summary>
        private readonly NoModuleZone mNoModuleZone;

        //the new name 
        private string mNewName;


        /// <summary>
        /// Creates a command to change a NoModuleZone's name.
        /// </summary>
        /// <param name="s">Scenario</param>
        /// <param name="noModuleZone">The NoModuleZone object to rename.</param>
        /// <param name="newName">The new name to set to the NoModuleZone object.</param>
        public RenameNoModuleZoneCommand(Scenario s, NoModuleZone noModuleZone, string newName)
            : base(s)
        {
            mNoModuleZone = noModuleZone;

            mNewName = newName;
            // The original name is captured here, at construction, so undo restores the name the
            // zone had before this command, not the name at the time the command first runs.
            mOriginalName = mNoModuleZone.Name;

            Title = Locale.LoadString("LOC_GUI_RENAME_NO_MODULE_ZONE_CMD");
            // The description shows both the old and new names and is rebuilt when a later rename
            // is merged in.
            Description = Locale.FormatString("LOC_GUI_RENAME_NO_MODULE_ZONE_CMD_DESC", mOriginalName, mNewName);
        }


        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">true if the execution is for redo; false for do.</param>
        /// <param name="canUndo">true if the action taken will be undo-able.</param>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Redo sets the same stored name again, so do and redo give the same result.
            this.mNoModuleZone.Name = mNewName;

            base.OnPerformDo(isRedo, canUndo);
        }

        /// <summary>
        /// Undoes execution of the command.
        /// </summary>
        protected override void OnPerformUndo()
        {
            this.mNoModuleZone.Name = mOriginalName;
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
            // The cast result is used without a null check, so this relies on the base class only
            // passing a command of the same type.
            RenameNoModuleZoneCommand previousCommand =
                existingStackCommand as RenameNoModuleZoneCommand;

            //Can't combine commands if RenameNoModuleZoneCommands are not of the same NoModuleZone
            if (this.mNoModuleZone != previousCommand.mNoModuleZone) return false;

            // Merging keeps the earlier command's original name and takes this command's new name,
            // so a single undo goes back to the name before the first rename in the run.
            previousCommand.mNewName = this.mNewName;

            previousCommand.Description =
                Locale.FormatString("LOC_GUI_RENAME_NO_MODULE_ZONE_CMD_DESC",
                                    previousCommand.mOriginalName, previousCommand.mNewName);

            return true;
        }
    }
}
