using System;



using System.Windows;

using ManagedCore;


namespace ManagedGui
{
    /// <summary>
    /// Command to record the change of one inverter entry with another
    /// </summary>
    public class ChangeInverterCommand : ScenarioDoCommand
    {
        #region vars
        private PvInverter mNewInverter;
        private PvInverter mOldInverter;
        #endregion

        public ChangeInverterCommand(PvInverter oldInverter, PvInverter newInverter, ScenarioController scenarioController)
            : base(scenarioController.Scenario)
        {
            mOldInverter = oldInverter;
            mNewInverter = newInverter;
            Title = ManagedLocale.Locale.LoadString("ChangeInverterTitle");
        }

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            int oldIdx;
            
            // The simulator is suspended while the list is edited, so it sees one replacement
            // instead of a remove and an insert.
            using (ScenarioSimulator.Suspender simSuspender = new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                // The new inverter goes in at the old one's index so that list order is kept.
                oldIdx = mScenario.PvInverters.IndexOf((PvInverter)mOldInverter);
                // If the old inverter is not in the list, IndexOf returns -1 and RemoveAt throws.
                mScenario.PvInverters.RemoveAt(oldIdx);
                mScenario.PvInverters.Insert(oldIdx, mNewInverter);

                mScenario.Simulator.SetSystemDirty();

            }

            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            int newIdx;
            
            using (ScenarioSimulator.Suspender simSuspender = new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                // Undo finds the new inverter and puts the old one back in the same place.
                newIdx = mScenario.PvInverters.IndexOf((PvInverter)mNewInverter);
                mScenario.PvInverters.RemoveAt(newIdx);
                mScenario.PvInverters.Insert(newIdx, mOldInverter);
                mScenario.Simulator.SetSystemDirty();
            }

            base.OnPerformUndo();
        }

        #endregion
    }
}
