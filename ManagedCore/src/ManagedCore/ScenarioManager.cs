/*
 * Keeps the ordered, observable list of scenarios for one session and ties each scenario's
 * lifetime to its Simulator. Registering inserts or appends a scenario and can start its
 * simulator. Unregistering raises ScenarioUnregistered, removes the scenario and stops its
 * simulator. Suspender suspends a set of simulators for the span of a using block. Disposing the
 * manager stops and clears every scenario and detaches all ScenarioUnregistered handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ManagedCore
{
    public class ScenarioManager: IDisposable
    {
        public enum MountingModelTypes
        {
            Shed = 0,
        }
        private bool _isDisposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// _isDisposed is set before any work, so a second Dispose call does nothing; the scenarios
        /// stopped here are cleared without raising ScenarioUnregistered.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                _isDisposed = true;

                if (disposing)
                {
                    StopAllScenarios();

                    if (ScenarioUnregistered != null)
                    {
                        // GetInvocationList returns its own array, so removing handlers inside
                        // this loop does not disturb the iteration.
                        foreach (var d in ScenarioUnregistered.GetInvocationList())
                        {
                            ScenarioRegisterHandler h = (ScenarioRegisterHandler)d;
                            ScenarioUnregistered -= h;
                        }
                    }
                }
            }
            // No unmanaged member variables
        }

        public delegate void ScenarioRegisterHandler(Scenario scenario);
        public event ScenarioRegisterHandler ScenarioUnregistered;

        /// <summary>
        /// Builds a new list on each read, in scenario order, so changes to the returned list do
        /// not affect the scenarios.
        /// </summary>
        public List<ScenarioSimulator> Simulators
        {
            get
            {
                List<ScenarioSimulator> l = new List<ScenarioSimulator>();
                foreach(Scenario s in Scenarios)
                {
                    l.Add(s.Simulator);
                }
                return l;
            }
        }

        /// <summary>
        /// Suspends each given simulator when constructed and resumes each one when disposed, so it
        /// is meant to be wrapped in a using block around work that must not run alongside the
        /// simulators.
        /// </summary>
        public class Suspender : IDisposable
        {
            public Suspender(List<ScenarioSimulator> simulators)
            {
                _simulators = simulators;

                foreach (ScenarioSimulator s in _simulators)
                {
                    s.SuspendSimulator();
                }
            }

            public void Dispose()
            {
                foreach (ScenarioSimulator s in _simulators)
                {
                    s.ResumeSimulator();
                }
            }

            private List<ScenarioSimulator> _simulators;

        }

        private Session _parentSession;

        public ScenarioManager(Session parentSession)
        {
            _scenarios = new ObservableCollection<Scenario>();

            _parentSession = parentSession;
        }

        private Scenario _activeScenario;
        public Scenario ActiveScenario
        {
            get
            {
                return _activeScenario;
            }
            set
            {
                _activeScenario = value;
            }
        }

        public Session ParentSession
        {
            get
            {
                return _parentSession;
            }
        }

        public void RegisterScenario(Scenario scenario, bool startSimThread)
        {
            RegisterScenario(scenario, -1, startSimThread);
        }

        public void RegisterScenario(Scenario scenario, int index, bool startSimThread)
        {
            // Any out-of-range index appends: with 3 scenarios, index -1 or 5 places the new one
            // at position 3, while index 3 inserts at that same end position.
            if (index < 0 || index > _scenarios.Count)
                _scenarios.Add(scenario);
            else
               _scenarios.Insert(index, scenario);
            
            // The scenario is already in the list when its simulator starts.
            if (startSimThread)
                scenario.Simulator.StartSimulator();
        }

        public void UnregisterScenario(Scenario scenario)
        {
            int index = _scenarios.IndexOf(scenario);
            if (index >= 0)
            {
                // Handlers run before the removal, so they still find the scenario in Scenarios;
                // an unknown scenario raises nothing and stops no simulator.
                if (ScenarioUnregistered != null)
                {
                    ScenarioUnregistered(_scenarios[index]);
                }
                _scenarios.Remove(scenario);

                scenario.Simulator.StopSimulator();
            }
        }

        public Scenario GetScenarioAtIndex(int index)
        {
            // An out-of-range index returns null rather than throwing.
            if (index < 0 || index >= _scenarios.Count)
            {
                return null;
            }
            return _scenarios[index];
        }

        public ObservableCollection<Scenario> Scenarios
        {
            get
            {
                return _scenarios;
            }
        }

        public int GetIndexOfScenario(Scenario s)
        {
            return _scenarios.IndexOf(s);
        }

        private void StopAllScenarios()
        {
            // Every simulator is stopped before the list is cleared, and ScenarioUnregistered is
            // not raised for these scenarios.
            foreach(Scenario s in _scenarios)
                s.Simulator.StopSimulator();

            _scenarios.Clear();
        }

        private ObservableCollection<Scenario> _scenarios;
    }
}
