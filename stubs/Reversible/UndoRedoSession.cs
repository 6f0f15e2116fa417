// Stand-in for the outside undo/redo library "Reversible" (namespace Reversible): the session that
// opens transactions and keeps their undo and redo history.
using System.Collections.Generic;

namespace Reversible
{
    /// <summary>
    /// Holds committed transactions. Undo reverts the latest one, Redo replays the latest one
    /// undone; a new commit clears what could be redone.
    /// </summary>
    public class UndoRedoSession
    {
        private readonly List<Transaction> undoStack = new List<Transaction>();
        private readonly List<Transaction> redoStack = new List<Transaction>();

        /// <summary>Opens a transaction that records the reversible changes made until it is disposed.</summary>
        public Transaction Begin(string title)
        {
            return new Transaction(this);
        }

        public void Undo()
        {
            if (undoStack.Count == 0)
                return;
            var transaction = Pop(undoStack);
            transaction.Undo();
            redoStack.Add(transaction);
        }

        public void Redo()
        {
            if (redoStack.Count == 0)
                return;
            var transaction = Pop(redoStack);
            transaction.Redo();
            undoStack.Add(transaction);
        }

        /// <summary>
        /// Moves the other session's history behind this one's, so that undoing this session
        /// step by step also reverts what the other recorded, latest first.
        /// </summary>
        public void Combine(UndoRedoSession other)
        {
            undoStack.AddRange(other.undoStack);
            other.undoStack.Clear();
            other.redoStack.Clear();
            redoStack.Clear();
        }

        internal void Push(Transaction transaction)
        {
            undoStack.Add(transaction);
            redoStack.Clear();
        }

        private static Transaction Pop(List<Transaction> stack)
        {
            var transaction = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            return transaction;
        }
    }
}
