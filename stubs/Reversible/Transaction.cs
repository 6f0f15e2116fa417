// Stand-in for the outside undo/redo library "Reversible" (namespace Reversible), which no
// package registry serves: a small working recorder with only the members this program calls.
// A transaction opened by UndoRedoSession.Begin records every reversible change made while it is
// open; Commit keeps the changes, disposing without Commit reverts them.
using System;
using System.Collections.Generic;

namespace Reversible
{
    /// <summary>Sets a property to the given value; used to revert and replay a recorded change.</summary>
    public delegate void ReversibleInstancePropertySetter<T>(T value);

    /// <summary>A group of recorded changes that undo reverts and redo replays as one step.</summary>
    public sealed class Transaction : IDisposable
    {
        [ThreadStatic]
        private static Transaction current;

        private readonly UndoRedoSession session;
        private readonly Transaction parent;
        private readonly List<Action> undoActions = new List<Action>();
        private readonly List<Action> redoActions = new List<Action>();
        private bool committed;
        private bool disposed;

        internal Transaction(UndoRedoSession session)
        {
            this.session = session;
            parent = current;
            current = this;
        }

        /// <summary>
        /// Records a property change in the open transaction, if any: undo calls the setter with
        /// the old value, redo with the new one. Nothing is recorded outside a transaction.
        /// </summary>
        public static void AddPropertyChange<T>(ReversibleInstancePropertySetter<T> setter, T oldValue, T newValue)
        {
            Record(() => setter(oldValue), () => setter(newValue));
        }

        internal static void Record(Action undo, Action redo)
        {
            if (current == null)
                return;
            current.undoActions.Add(undo);
            current.redoActions.Add(redo);
        }

        public void Commit()
        {
            committed = true;
        }

        /// <summary>
        /// Closes the transaction. A committed one goes to its session's undo history (or into the
        /// enclosing transaction when nested); one not committed is reverted.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            current = parent;

            if (!committed)
            {
                Undo();
                return;
            }
            if (parent != null)
            {
                parent.undoActions.AddRange(undoActions);
                parent.redoActions.AddRange(redoActions);
            }
            else
            {
                session.Push(this);
            }
        }

        internal void Undo()
        {
            WithoutRecording(() =>
            {
                for (int i = undoActions.Count - 1; i >= 0; i--)
                    undoActions[i]();
            });
        }

        internal void Redo()
        {
            WithoutRecording(() =>
            {
                foreach (var action in redoActions)
                    action();
            });
        }

        // Setters called while reverting or replaying record again; that must not land in
        // whatever transaction happens to be open.
        private static void WithoutRecording(Action action)
        {
            var saved = current;
            current = null;
            try
            {
                action();
            }
            finally
            {
                current = saved;
            }
        }
    }
}
