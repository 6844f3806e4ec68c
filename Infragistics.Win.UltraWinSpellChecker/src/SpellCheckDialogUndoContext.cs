using System;
using System.Collections;


namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Contextual information about the changes that have taken place on a spell-check dialog since the last undo operation.
	/// </summary>
	/// <SeeAlso cref="SpellCheckDialogBase" />
	public class SpellCheckDialogUndoContext
	{
		#region Data

		#region Events

		/// <summary>
		/// Occurs when an undo context fully completes a single action.
		/// </summary>
		public event EventHandler UndoActionCompleted;

		/// <summary>
		/// Occurs when an undo context fully completes an undo operation.
		/// </summary>
		public event EventHandler Undone;

		#endregion // Events

		#region Private/Internal Members

		private Stack undoStack;
		private Stack undoActions;
		private bool isOpen;

		#endregion // Private/Internal Members

		#region Properties

		#region Public

		/// <summary>
		/// Gets whether a call to <see cref="Undo"/> would do anything.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return this.undoStack.Count > 0;
			}
		}

		#endregion // Public

		#region Friend

		internal bool IsOpen
		{
			get
			{
				return this.isOpen;
			}
		}

		#endregion // Friend

		#endregion // Properties

		#endregion // Data

		#region Methods

		#region Public

		/// <summary>
		/// Reverts the last group of changes made through this spell-check dialog.
		/// </summary>
		public void Undo()
		{
			// Throws InvalidOperationException when nothing is left to undo. Check CanUndo first.
			Stack lastUndoActions = (Stack)this.undoStack.Pop();

			// Pops in reverse order of recording, so each action sees the state that the actions
			// after it left behind.
			while ( lastUndoActions.Count > 0 )
				((SpellCheckDialogBase.UndoAction)lastUndoActions.Pop()).Undo();

			// Update form
			if ( this.Undone != null )
				this.Undone( this, EventArgs.Empty );
		}

		#endregion // Public

		#region Friend

		internal void AddAction( SpellCheckDialogBase.UndoAction action )
		{
			// Does not check IsOpen. Callers guard with IsOpen wherever recording outside a group
			// must be avoided.
			this.undoActions.Push( action );
		}

		#endregion // Friend

		#region Internal

		internal void Close()
		{
			this.isOpen = false;

			// An empty group is not pushed, so an operation that recorded nothing adds no undo
			// step.
			if ( this.undoActions.Count > 0 )
				this.undoStack.Push( this.undoActions );

			// A new stack is created instead of clearing the old one, because the old one is now
			// held by undoStack.
			this.undoActions = new Stack();

			if ( null != this.UndoActionCompleted )
				this.UndoActionCompleted( this, System.EventArgs.Empty );
		}

		internal void Open()
		{
			// Discards any actions added while no group was open.
			this.undoActions.Clear();
			this.isOpen = true;
		}

		#endregion // Internal

		#endregion // Methods

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="SpellCheckDialogUndoContext"/> class.
		/// </summary>
		public SpellCheckDialogUndoContext()
		{
			this.undoStack = new Stack();
			this.undoActions = new Stack();
		}

		#endregion // .ctor
	}
}
