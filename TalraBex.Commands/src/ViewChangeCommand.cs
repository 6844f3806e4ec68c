/*
 * Switches the active view and the data shown in it through an IViewChangeManager as an undoable
 * command. Execute records the manager's current view and data, applies the new data against the
 * target view, then activates that view; Undo activates the recorded view and reapplies the
 * recorded data. Each step tries to restore what it changed when the manager throws, raising
 * CommandRollbackException if the restore worked and CommandFailureException if it did not. The
 * mExecuted flag makes Execute and Undo alternate, and a repeated call returns false.
 */
using System;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;

namespace TalraBex.Commands
{	
	/// <summary>
	/// The manager reference is excluded from serialization, so a deserialized command needs the
	/// ViewChangeManager property set before Execute or Undo, which both call through it.
	/// </summary>
	[Serializable]
	public class ViewChangeCommand : CommandBase
	{
		private eViewType mNewView;
		private eViewType mOldView;
		private object mNewData;
		private object mOldData;

		[NonSerialized]
		private IViewChangeManager mViewChangeManager;
		
		//***** PUBLIC METHODS ******************************************************
		public ViewChangeCommand(eViewType xiViewType, object xiData, IViewChangeManager xiViewChangeManager)
			: this(xiViewType, xiData, xiViewChangeManager, eUndoBehaviour.Normal)
		{
			
		}
		public ViewChangeCommand(eViewType xiViewType, object xiData, IViewChangeManager xiViewChangeManager, eUndoBehaviour xiUndoBehaviour)
            : base(xiUndoBehaviour)
		{
			mNewView = xiViewType;
			mNewData = xiData;
			mViewChangeManager = xiViewChangeManager;
		} //ViewChangeCommand

		//***** PROTECTED AND PRIVATE METHODS ******************************************************
		protected internal override bool Execute()
		{
			bool success = false;

            if (!mExecuted)
            {
                // Save the current data and view because we want to revert if there's an error
                mOldView = mViewChangeManager.GetCurrentViewType();
                mOldData = mViewChangeManager.GetCurrentData();

                // Execute the Data Change, and potentially the ViewChange
                try
                {
                    // Data is applied before the view switches, and the flag makes
                    // ExecuteDataChange target mNewView; going from view A to B it calls
                    // ChangeActiveMode(newData, B) while A is still active.
                    ExecuteDataChange(mNewData, mOldData, mNewView != mOldView);
                }
                catch (CommandRollbackException e)
                {
                    // A rollback here means the old data was restored, so it stays a rollback; any
                    // other exception, including a failed restore, becomes a
                    // CommandFailureException.
                    throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.PERFORMCOMMANDROLLBACK, e);
                }
                catch (Exception e)
                {
                    throw new CommandFailureException(this, eExceptionSeverity.CommandFailure, Strings.COMMAND_EXECUTION_FAILURE, e);
                }

                // Execute the view change
                try
                {
                    ExecuteViewChange(mNewView, mOldView);
                }
                catch (Exception e)
                {
                    // Try to revert to old data
                    try
                    {
                        // Every exception from ExecuteViewChange lands here, whether or not the
                        // old view came back; the data is put back, and a failed data restore is
                        // reported instead of the view error.
                        ExecuteDataChange(mOldData, mNewData, mOldView != mNewView);
                    }
                    catch (Exception f)
                    {
                        throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.COMMANDROLLBACK_FAILURE, f);
                    }

                    // Commit the rollback
                    throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.COMMANDROLLBACK_FAILURE, e);
                }

                // Reached only when both steps succeeded.
                success = true;
                mExecuted = true;
            }

			return success;
		}

		protected internal override bool Undo()
		{
			bool success = false;

			if (mExecuted)
			{
				try
				{
					// Undo runs Execute's steps in reverse order: the recorded view first, then
					// the data.
					ExecuteViewChange(mOldView, mNewView);

                    // Swap the data so it's correct for a redo
                    eViewType tempEType = mNewView;
                    mNewView = mOldView;
                    mOldView = tempEType;
				}
				catch (CommandRollbackException crbe)
				{
					// Try to revert to old data
					try
					{
						// The view was restored to mNewView and the data has not changed yet, so
						// the executed command's data is applied again to match that view.
						ExecuteDataChange(mNewData, mOldData, mOldView != mNewView);
					}
					catch (Exception e)
					{
						throw new CommandFailureException(this, eExceptionSeverity.CommandFailure, Strings.UNDOCOMMANDROLLBACK_FAILURE, e);
					}

					// Commit the rollback
					throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.PERFORMCOMMANDROLLBACK, crbe);
				}
				catch (Exception e)
				{
					// Other exceptions, such as a failed view restore, are reported as failures
					// with no data step attempted.
					throw new CommandFailureException(this, eExceptionSeverity.CommandFailure, Strings.COMMAND_EXECUTION_FAILURE, e);
				}

				// Execute the Data Change, and potentially the ViewChange
				try
				{
					// The swap above made mNewView the view now active, so ExecuteDataChange pairs
					// the recorded data with it; the second swap below puts the fields back in
					// their original order.
					ExecuteDataChange(mOldData, mNewData, mOldView != mNewView);

                    // Swap the data so it's correct for a redo
                    eViewType tempEType = mNewView;
                    mNewView = mOldView;
                    mOldView = tempEType;
				}
				catch (Exception e)
				{
					throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.COMMANDROLLBACK_FAILURE, e);
				}

				success = true;
                mExecuted = false;
			}

			return success;
		}

		/// <summary>
		/// On a failed switch it tries to return to xiFromView; success throws
		/// CommandRollbackException, while a second failure throws CommandFailureException naming
		/// both views and the first cause.
		/// </summary>
		private void ExecuteViewChange(eViewType xiToView, eViewType xiFromView)
		{
			try
			{
				mViewChangeManager.ChangeActiveView(xiToView);
			}
			catch (Exception e)
			{
				// Try to revert to old view
				try
				{
					mViewChangeManager.ChangeActiveView(xiFromView);
				}
				catch (Exception f)
				{
					throw new CommandFailureException(this, eExceptionSeverity.CommandFailure, Strings.TOVIEW_CHANGE_FAILURE + xiToView.ToString() + Strings.REVERT_FAILURE + xiFromView.ToString() + Strings.CAUSE_OF_FAILURE + e.ToString(), f);
				}

				// Commit the rollback
				throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.TOVIEW_CHANGE_FAILURE + xiToView.ToString() + Strings.COMMIT_REVERT, e);
			}
		}

		private void ExecuteDataChange(object xiToData, object xiFromData, bool xiChangingView)
		{
			// Determine current view for error-revert handling below
			eViewType currentView;

			// When the view is changing, the data belongs to mNewView; otherwise both fields hold
			// the same view, so either choice gives the active one.
			if (xiChangingView)
			{
				currentView = mNewView;
			}
			else
			{
				currentView = mOldView;
			}

			// Do the data change
			try
			{
				mViewChangeManager.ChangeActiveMode(xiToData, currentView);
			}
			catch (Exception e)
			{
				// Try to revert to previous data
				try
				{
					// The restore pairs the previous data with mOldView, whichever view the change
					// targeted.
					mViewChangeManager.ChangeActiveMode(xiFromData, mOldView);
				}
				catch (Exception f)
				{
					throw new CommandFailureException(this, eExceptionSeverity.CommandFailure, Strings.TODATA_CHANGE_FAILURE + e.ToString(), f);
				}

				// Commit the rollback
				throw new CommandRollbackException(this, eExceptionSeverity.CommandRollback, Strings.TODATA_CHANGE_FAILURE + " Reverting to old data.", e);
			}
		}
	
		public override string ToString()
		{
			return "Changed View to " + mNewView + " with data " + (mNewData != null ? mNewData.ToString() : "");
		}

		public override string ToLongString()
		{
			return ToString();
		}

		
		//***** PROPERTIES ******************************************************
		public IViewChangeManager ViewChangeManager
		{
			get{return mViewChangeManager;}
			set{mViewChangeManager = value;}
		}

	} //ViewChangeCommand

	/// <summary>
	/// The command uses these members to activate a view, apply data for a given view, and read the
	/// current view and data so they can be restored later.
	/// </summary>
	public interface IViewChangeManager
	{
		void ChangeActiveView(eViewType xiViewType);
		void ChangeActiveMode(object xiViewData, eViewType xiViewType);
		eViewType GetCurrentViewType();
		object GetCurrentData();
	}
} //Namespace
