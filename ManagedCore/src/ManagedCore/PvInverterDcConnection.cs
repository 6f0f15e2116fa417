/*
 * Holds the collection of PV strings attached to one inverter DC connection and routes changes
 * through reversible operations. Replacing the whole collection registers a property change with
 * Transaction and raises a notification. Adding or removing a single string uses the reversible
 * collection extensions inside a ScenarioSimulator.Suspender scope, then marks the scenario's
 * system dirty.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Linq.Expressions;

using Reversible;
using Reversible.Extensions;

using ManagedCore;

namespace ManagedCore {
    public class PvInverterDcConnection : PropertyChangeNotifier<PvInverterDcConnection> {

        private ObservableCollection<PvString> _pvStrings;

        public ObservableCollection<PvString> PvStrings {
            get {
                return _pvStrings;
            }
            set {
                // The old and new values are handed to Transaction before the field changes, with
                // _PvStringsSetReversible passed as the callback.
                Transaction.AddPropertyChange(_PvStringsSetReversible, _pvStrings, value);
                _pvStrings = value;

                // The notification target is built as an expression tree over the PvStrings
                // getter, in the form p => p.PvStrings.
                var param = Expression.Parameter(typeof (PvInverterDcConnection), "p");
                Notify(Expression.Lambda<Func<PvInverterDcConnection, object>>(
                        Expression.Property(param, typeof (PvInverterDcConnection).GetMethod("get_PvStrings", new Type [] {})),
                        param));
            }
        }

        public PvInverterDcConnection() {
            _pvStrings = new ObservableCollection<PvString>();
        }

        private void _PvStringsSetReversible(ObservableCollection<PvString> a_val) {
            // This goes through the public setter, so a value applied this way also raises the
            // PvStrings notification.
            PvStrings = a_val;
        }

        public PvString AddNewPvString(Scenario scenario) {
            // The Suspender is disposed when the method returns, after the add and the dirty flag.
            using (new ScenarioSimulator.Suspender(scenario.Simulator)) {
                var pvString = new PvString(scenario);
                PvStrings.Add_Reversible(pvString);
                scenario.Simulator.SetSystemDirty();
                return pvString;
            }
        }

        public void DeletePvString(Scenario scenario, PvString pvString) {
            using (new ScenarioSimulator.Suspender(scenario.Simulator)) {
                PvStrings.Remove_Reversible(pvString);
                scenario.Simulator.SetSystemDirty();
            }
        }
    }
}
