using System;



using System.Windows;

using ManagedCore;
using Reversible.Extensions;


namespace ManagedGui
{
    /// <summary>
    /// Command to record the change of one inverter entry with another
    /// </summary>
    public class ChangeInverterCommand : TransactionalScenarioDoCommand
    {
        #region vars
        private PvInverter mNewInverter;
        private PvInverter mOldInverter;
        #endregion

        public ChangeInverterCommand(PvInverter oldInverter, PvInverter newInverter, ScenarioController scenarioController)
            : base(scenarioController.Scenario)
        {
            mRerunSimulation = true;
            mOldInverter = oldInverter;
            mNewInverter = newInverter;
            Title = ManagedLocale.Locale.LoadString("ChangeInverterTitle");
        }

        #region overrides
        /// <summary>
        /// The change is made once inside a transaction; undo reverts what it recorded and redo
        /// replays it (see TransactionalScenarioDoCommand).
        /// </summary>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // The simulator is suspended while the lists are edited, so it sees one replacement
            // instead of each remove and insert.
            using (ScenarioSimulator.Suspender simSuspender = new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    using (var transaction = mUndoRedoSession.Begin(Title))
                    {
                        // The old inverter's strings, with their modules, go to the new one's
                        // first DC input, where the auto-string run that follows the change
                        // regroups them. Only their removal from the old inverter is recorded: undo
                        // gives them back to it, whatever that run has left in the new one.
                        foreach (PvString pvString in mOldInverter.GetAllPvStrings())
                        {
                            mNewInverter.PvInverterDcConnections[0].PvStrings.Add(pvString);
                            foreach (PvInverterDcConnection con in mOldInverter.PvInverterDcConnections)
                            {
                                con.PvStrings.Remove_Reversible(pvString);
                            }
                        }
                        // The new inverter goes in at the old one's index so that list order is kept.
                        int oldIdx = mScenario.PvInverters.IndexOf(mOldInverter);
                        mScenario.PvInverters.Remove_Reversible(mOldInverter);
                        mScenario.PvInverters.Insert_Reversible(oldIdx, mNewInverter);
                        transaction.Commit();
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
        }

        #endregion
    }
}
