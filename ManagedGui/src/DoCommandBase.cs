using System;
using System.Collections.Generic;
using ManagedCore;
using Reversible;

namespace ManagedGui
{
    /// <summary>
    /// Base of every undoable command. Invoke performs a command and pushes it on the undo stack;
    /// UndoLastCommand and RedoNextCommand move it between the undo and the redo stack.
    /// </summary>
    public abstract class DoCommand
    {
        private static readonly ObservableStack<DoCommand> _UndoStack = new ObservableStack<DoCommand>();
        private static readonly ObservableStack<DoCommand> _RedoStack = new ObservableStack<DoCommand>();

        private bool mPerformedOnce;

        public string Title { get; set; }

        public string Description { get; set; }

        public static ObservableStack<DoCommand> UndoStack
        {
            get { return _UndoStack; }
        }

        public static ObservableStack<DoCommand> RedoStack
        {
            get { return _RedoStack; }
        }

        protected abstract void OnPerformDo(bool isRedo, bool canUndo);

        protected abstract void OnPerformUndo();

        /// <summary>
        /// Asked of a new command when the top of the undo stack has the same type; true when this
        /// command has been merged into that one and is not pushed itself.
        /// </summary>
        protected virtual bool CombineConsecutive(DoCommand existingStackCommand)
        {
            return false;
        }

        /// <summary>
        /// Performs the command; every perform after the first is a redo.
        /// </summary>
        internal void InternalDo()
        {
            bool isRedo = mPerformedOnce;
            mPerformedOnce = true;
            OnPerformDo(isRedo, true);
        }

        internal void InternalUndo()
        {
            OnPerformUndo();
        }

        public static void Invoke(DoCommand command)
        {
            command.InternalDo();
            ClearRedoStack();
            if (_UndoStack.Count > 0)
            {
                DoCommand top = _UndoStack.Peek();
                if (top.GetType() == command.GetType() && command.CombineConsecutive(top))
                    return;
            }
            _UndoStack.Push(command);
            _UndoStack.CommandDisplayText = command.Title;
        }

        /// <summary>
        /// Performs the command without recording anything, so it is not undoable.
        /// </summary>
        public static void InvokeNotUndoable(DoCommand command)
        {
            command.mPerformedOnce = true;
            command.OnPerformDo(false, false);
        }

        public static void UndoLastCommand()
        {
            if (!CanUndo())
                return;
            DoCommand command = _UndoStack.Pop();
            command.InternalUndo();
            _RedoStack.Push(command);
            _RedoStack.CommandDisplayText = command.Title;
            _UndoStack.CommandDisplayText = _UndoStack.Count > 0 ? _UndoStack.Peek().Title : null;
        }

        public static void RedoNextCommand()
        {
            if (!CanRedo())
                return;
            DoCommand command = _RedoStack.Pop();
            command.InternalDo();
            _UndoStack.Push(command);
            _UndoStack.CommandDisplayText = command.Title;
            _RedoStack.CommandDisplayText = _RedoStack.Count > 0 ? _RedoStack.Peek().Title : null;
        }

        public static bool CanUndo()
        {
            return _UndoStack.Count > 0;
        }

        public static bool CanRedo()
        {
            return _RedoStack.Count > 0;
        }

        public static void ClearStack()
        {
            _UndoStack.Clear();
            _UndoStack.CommandDisplayText = null;
            ClearRedoStack();
        }

        public static void ClearRedoStack()
        {
            _RedoStack.Clear();
            _RedoStack.CommandDisplayText = null;
        }
    }

    /// <summary>
    /// A scenario command whose changes are recorded by the reversible changes made inside a
    /// transaction of its UndoRedoSession: undo reverts what was recorded, redo replays it.
    /// </summary>
    public abstract class TransactionalScenarioDoCommand : ScenarioDoCommand
    {
        protected readonly UndoRedoSession mUndoRedoSession = new UndoRedoSession();

        /// <summary>
        /// How many recorded transactions this command holds (more than one once others have been
        /// combined into it).
        /// </summary>
        protected int mUndoRedoCount = 1;

        protected bool mRerunSimulation;

        protected TransactionalScenarioDoCommand(Scenario s) : base(s) { }

        public UndoRedoSession UndoRedoSession
        {
            get { return mUndoRedoSession; }
        }

        /// <summary>
        /// True when the change is to be replayed from the recorded session rather than made again.
        /// </summary>
        protected bool ShouldPerformRedo(bool isRedo)
        {
            return isRedo;
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            if (ShouldPerformRedo(isRedo))
            {
                using (new ScenarioSimulator.Suspender(mScenario.Simulator))
                {
                    for (int i = 0; i < mUndoRedoCount; i++)
                        mUndoRedoSession.Redo();
                }
            }
            if (mRerunSimulation)
                mScenario.Simulator.SetSystemDirty();
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            using (new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                for (int i = 0; i < mUndoRedoCount; i++)
                    mUndoRedoSession.Undo();
            }
            if (mRerunSimulation)
                mScenario.Simulator.SetSystemDirty();
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Transactional command over a list of modules.
    /// </summary>
    public abstract class TransactionalModuleDoCommand : TransactionalScenarioDoCommand
    {
        protected readonly List<PvModule> mModules;

        protected TransactionalModuleDoCommand(List<PvModule> modules, Scenario s) : base(s) { mModules = modules; }
    }

    /// <summary>
    /// Transactional command that folds into the same command on top of the undo stack; the
    /// subclass decides in CombineConsecutive.
    /// </summary>
    public abstract class TransactionalCombineConsectiveScenarioDoCommand : TransactionalScenarioDoCommand
    {
        protected TransactionalCombineConsectiveScenarioDoCommand(Scenario s) : base(s) { }
    }
}
