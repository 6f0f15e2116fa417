/*
 * Exposes Undo and Redo as ICommand objects for bindings, and passes through the undo and redo
 * stacks supplied by the caller. Each command is built on first access and then reused. Its
 * execute and can-execute delegates call static DoCommand methods rather than touching the stored
 * stacks.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ManagedCore;


namespace ManagedGui.Os
{
	/// <summary>
	/// Logical operations that may be invoked via gestures, such as keyboard shortcuts or menu items, or via programmatic invocation from a command binding
	/// </summary>
	internal class GlobalCommands
	{
		#region Fields 

		private readonly ObservableStack<DoCommand> _UndoStack;
		private readonly ObservableStack<DoCommand> _RedoStack;

		private MvvmFoundation.RelayCommand _UndoCommand;
		private MvvmFoundation.RelayCommand _RedoCommand;

		#endregion Fields


		#region Constructors

		/// <summary>
		/// The redo stack comes first and the undo stack second; swapping the arguments at a call
		/// site would swap what the two stack properties return.
		/// </summary>
		public GlobalCommands(ObservableStack<DoCommand> redoStack, ObservableStack<DoCommand> undoStack)
		{
			_RedoStack = redoStack;
			_UndoStack = undoStack;
		}

		#endregion Constructors


		#region Properties

		public System.Windows.Input.ICommand RedoCommand
		{
			get
			{
				// Created once and cached, so every binding to RedoCommand shares one instance.
				// Its enabled state comes from DoCommand.CanRedo.
				if (_RedoCommand == null)
				{
					_RedoCommand = new MvvmFoundation.RelayCommand(
						() => DoCommand.RedoNextCommand(),
						() => DoCommand.CanRedo()
						);
				}
				return _RedoCommand;
			}
		}

		public System.Windows.Input.ICommand UndoCommand
		{
			get
			{
				// Same lazy caching as RedoCommand; enablement follows DoCommand.CanUndo.
				if (_UndoCommand == null)
				{
					_UndoCommand = new MvvmFoundation.RelayCommand(
						() => DoCommand.UndoLastCommand(),
						() => DoCommand.CanUndo()
						);
				}
				return _UndoCommand;
			}
		}


		public ObservableStack<DoCommand> RedoStack
		{
			get { return _RedoStack; }
		}

		public ObservableStack<DoCommand> UndoStack
		{
			get { return _UndoStack; }
		}

		#endregion Properties
	}
}
