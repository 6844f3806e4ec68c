/*
 * Provides the shared base for complex slide controls: it mirrors the focused control's selection,
 * paste acceptance and indent limits into the application state manager, and it turns user edits
 * into batched model-change events for listeners to apply. Entering the control publishes its type
 * and selection, leaving it clears them, and each edit callback wraps its change, create or
 * destroy events between a batch start and a batch end. Refresh requests that arrive while the
 * data interface reports an update in progress are queued and replayed when that update completes.
 * Painting to a bitmap walks the control tree recursively, drawing known control kinds by hand at
 * a given scale and honouring per-child print attributes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using TalraBex.Common;
using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.AGD;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.Legend;
using TalraBex.ControlLib.Title;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// Summary description for TalraBexComplexControlBase.
	/// </summary>
	public abstract class TalraBexComplexControlBase : TalraBexControlBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holder for the update complete event object.
		/// </summary>
		private Interface.UpdateCompleteEvent mOnUpdateComplete;

		/// <summary>
		/// Handler for control changed events.
		/// </summary>
		public delegate void ControlChangedEventHandler(object xiSender, ControlChangedEventArgs xiArgs);

		/// <summary>
		/// Handler for control state changed events.
		/// </summary>
		public delegate void ControlStateChangedEventHandler(object xiSender, ControlStateChangedEventArgs xiArgs);

		/// <summary>
		/// Handler for control destroyed events.
		/// </summary>
		public delegate void ControlDestroyedEventHandler(object xiSender, ControlDestroyedEventArgs xiArgs);

		/// <summary>
		/// Handler for item created events.
		/// </summary>
		public delegate void ControlItemCreatedEventHandler(object xiSender, ControlItemCreatedEventArgs xiArgs);

		/// <summary>
		/// Handler for complex control events.
		/// </summary>
		public delegate void ControlComplexEventHandler(object xiSender, ControlComplexEventArgs xiArgs);

		/// <summary>
		/// Handler for the start of a batch of events.
		/// </summary>
		public delegate void ControlBatchStartEventHandler(object xiSender, ControlBatchEventArgs xiArgs);

		/// <summary>
		/// Handler for the end of a batch of events.
		/// </summary>
		public delegate void ControlBatchEndEventHandler(object xiSender, ControlBatchEventArgs xiArgs);

		/// <summary>
		/// Handler for UDSO import requests.
		/// </summary>
		public delegate void RequestUDSOImportHandler(object sender, UDSOImportRequestArgs e);

		/// <summary>
		/// Event raised when control state has changed.
		/// </summary>
		public event ControlChangedEventHandler OnControlChanged;

		/// <summary>
		/// Event raised when control state has changed.
		/// </summary>
		public event ControlStateChangedEventHandler OnControlStateChanged;

		/// <summary>
		/// Event raised when something is deleted.
		/// </summary>
		public event ControlDestroyedEventHandler OnControlDestroyed;

		/// <summary>
		/// Event raised when a new data object is created.
		/// </summary>
		public event ControlItemCreatedEventHandler OnControlItemCreated;

		/// <summary>
		/// Event raised when a complex control event is raised.
		/// </summary>
		public event ControlComplexEventHandler OnControlComplexEvent;

		/// <summary>
		/// Event raised when the control begins a batch of events.
		/// </summary>
		public event ControlBatchStartEventHandler OnControlBatchStart;

		/// <summary>
		/// Event raised when the control ends a batch of events.
		/// </summary>
		public event ControlBatchEndEventHandler OnControlBatchEnd;

		/// <summary>
		/// Event raised when UDSOs need to be saved
		/// </summary>
		public event EventHandler OnRequestUDSOSave;

		/// <summary>
		/// Event raised when UDSOs need to be applied to the Project
		/// </summary>
		public event EventHandler OnRequestUDSOApply;

		/// <summary>
		/// Event raised when UDSOs need to be imported
		/// </summary>
		public event RequestUDSOImportHandler OnRequestUDSOImport;

		/// <summary>
		/// Event fired to move the focus to the next item.
		/// </summary>
		public event FocusMoveNextHandler OnFocusMoveNext;

		/// <summary>
		/// Signature for OnFocusMoveNext; raised only through FireOnFocusMoveNext, with this
		/// control as sender and empty event arguments.
		/// </summary>
		public delegate void FocusMoveNextHandler(object sender, EventArgs e);

		/// <summary>
		/// Event fired to move the focus to the previous item.
		/// </summary>
		public event FocusMovePreviousHandler OnFocusMovePrevious;

		/// <summary>
		/// Signature for OnFocusMovePrevious; raised only through FireOnFocusMovePrevious, with
		/// this control as sender and empty event arguments.
		/// </summary>
		public delegate void FocusMovePreviousHandler(object sender, EventArgs e);

		/// <summary>
		/// Event fired to ask the parent control to scroll the control 
		/// with the specified size into view.
		/// </summary>
		public event ScrollControlIntoViewHandler ScrollControlIntoViewRequested;

		/// <summary>
		/// Signature for ScrollControlIntoViewRequested; OnScrollControlIntoViewRequested passes
		/// this control as the sender.
		/// </summary>
		public delegate void ScrollControlIntoViewHandler(object sender, ScrollControlIntoViewArgs e);

		/// <summary>
		/// Event fired to ask the surrounding control to change view.
		/// </summary>
		public event ViewChangeRequested OnViewChangeRequested;

		/// <summary>
		/// Signature for OnViewChangeRequested; the bullet indent handler raises it with
		/// eViewType.Template when the user answers Yes to its prompt.
		/// </summary>
		public delegate void ViewChangeRequested(object xiSender, ViewChangeEventArgs e);

		/// <summary>
		/// Flag to show that we are in the middle of a resize.
		/// </summary>
		protected bool mResizing = false;

		/// <summary>
		/// Current control state
		/// </summary>
		protected ControlState mControlState = null;

		/// <summary>
		/// Callback that shows the formatting dialogue for a page, sender, dialogue kind and
		/// control state; the constructor stores the supplied instance in FormatDialogue, and this
		/// class itself never invokes it.
		/// </summary>
		public delegate void FormatDialogueDisplay(int xiPageNumber, TalraBexComplexControlBase xiSender, eDialogue xiDialogue, ControlStateBase xiControlState);

		/// <summary>
		/// Dialogue to show UI for changing font, colour etc
		/// </summary>
		protected FormatDialogueDisplay FormatDialogue = null;

		/// <summary>
		/// Font to use
		/// </summary>
		protected System.Drawing.Font mControlFont;

		/// <summary>
		/// Font colour to use
		/// </summary>
		protected System.Drawing.Color mControlFontColour;

		/// <summary>
		/// Page number for this control
		/// </summary>
		protected int mPageNumber;

		/// <summary>
		/// Total page number for this control
		/// </summary>
		protected int mTotalPageNumber;

		/// <summary>
		/// Flag for whether the grid label should be on the
		/// first page only or only when it is on the first page
		/// </summary>
		protected static bool mGridLabelOnFirstPage = false;

		/// <summary>
		/// Subclasses publish the data types they accept; SetSelectionChanged calls this before it
		/// reads TextualPastePermitted, so both values are refreshed together each time the control
		/// gains focus or its selection changes.
		/// </summary>
		protected abstract void SetControlAccepts();

		/// <summary>
		/// Read by SetSelectionChanged and copied to ApplicationStateManager.ControlAcceptsString;
		/// leaving the control forces that flag back to false.
		/// </summary>
		public abstract bool TextualPastePermitted
		{
			get;
		}

		/// <summary>
		/// Called from the Enter handler, before the selection is published, so the state manager
		/// learns which kind of control is active; Leave resets it to eControlType.None.
		/// </summary>
		protected abstract void SetActiveControlType();

		public abstract eControlType ControlType
		{
			get;
		}

		/// <summary>
		/// Fit the displayed data to the space available
		/// </summary>
		public abstract void FitDataToSpaceAvailable();

		/// <summary>
		/// Change the control to use the user defined sort order
		/// </summary>
		/// <returns></returns>
		public abstract UpdateCommand ChangeToUserSort();

		/// <summary>
		/// Get the property holding the sort order
		/// </summary>
		/// <returns></returns>
		public abstract PropertyInfo GetSortOrderProperty();

		/// <summary>
		/// Get the property holding the hidden flag
		/// </summary>
		/// <returns></returns>
		public abstract PropertyInfo GetHiddenProperty();

		/// <summary>
		/// Wires resize, focus and mouse-move handlers once per instance; the dialogue callback may
		/// be null, because this class only stores it.
		/// </summary>
		public TalraBexComplexControlBase(FormatDialogueDisplay xiDialogueDisplay)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.TalraBexComplexControlBase()");
			#endregion

			// Every size change goes through DoResize, which ignores the event while mResizing is
			// set or before a control state exists.
			this.Resize += new EventHandler(DoResize);
			// The delegate is created once and kept so RefreshUIFromData can remove and re-add
			// this same instance, which keeps at most one subscription to OnUpdateComplete.
			mOnUpdateComplete = new Interface.UpdateCompleteEvent(Instance_OnUpdateComplete);
			FormatDialogue = xiDialogueDisplay;

			Enter += new EventHandler(TalraBexComplexControlBase_Enter);
			Leave += new EventHandler(TalraBexComplexControlBase_Leave);
			this.MouseMove += new MouseEventHandler(TalraBexComplexControlBase_MouseMove);
			// Text colour starts from the custom settings default; PaintControlToBitmap reads
			// ForeColor when it draws combo boxes by hand.
			this.ForeColor = CustomSettings.Colours.DefaultItemText;

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.TalraBexComplexControlBase()");
			#endregion
		}

		private void InitializeComponent()
		{
			this.Name = "TalraBexComplexControlBase";
		}

		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			// Only a non-null parent triggers handle recreation; when the control is detached,
			// only the base notification runs.
			if (this.Parent != null)
			{
				CreateParams.Parent = Parent.Handle;				
				RecreateHandle();
			}
			base.OnParentChanged(e);
		}

		/// <summary>
		/// Get the context help string
		/// </summary>
		/// <returns></returns>
		public string GetHelpString()
		{
			string lcResult;

			lcResult = "";
			return lcResult;
		}

		/// <summary>
		/// Init the focus of this control
		/// </summary>
		/// <param name="xiStart"></param>
		public abstract void ReceiveFocus(bool xiStart);

		/// <summary>
		/// Print the control
		/// </summary>
		/// <param name="xiGraphics"></param>
		/// <param name="xiTarget"></param>
		public abstract void PrintControl(Graphics xiGraphics, Rectangle xiTarget);

		/// <summary>
		/// Any mouse move without the left button held drops pending drag data, so a drag that
		/// ended outside this control cannot begin later from stale data.
		/// </summary>
		private void TalraBexComplexControlBase_MouseMove(object sender, MouseEventArgs e)
		{
			// A move with the left button still down keeps the data, because a drag may still be
			// forming.
			if (mDragData != null && e.Button != MouseButtons.Left)
			{
				mDragData = null;
			}
		}

		/// <summary>
		/// Fires when the control receives focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TalraBexComplexControlBase_Enter(object sender, EventArgs e)
		{			
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.TalraBexComplexControlBase_Enter()");

			// The order matters: the control type is published first, then SetSelectionChanged
			// publishes accepted types, paste permission, selection and indent flags.
			SetActiveControlType();
			SetSelectionChanged();

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.TalraBexComplexControlBase_Enter()");
		}

		/// <summary>
		/// Fires when the comtrol loses focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TalraBexComplexControlBase_Leave(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.TalraBexComplexControlBase_Leave()");

			// Leaving resets control type, accepted types, the string-paste flag and the current
			// selection in the state manager, so that no command acts on a control that no longer
			// has focus.
			SetActiveControlTypeNull();
			SetControlAcceptsNull();
			SetSelectionChangedNull();

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.TalraBexComplexControlBase_Leave()");
		}

		/// <summary>
		/// Set the state of the UI to reflect the current selection.
		/// </summary>
		protected void SetSelectionChanged()
		{
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBaseSelection");

			// Refreshes the accepted types before paste permission is read, so both reflect the
			// current selection.
			SetControlAccepts();
			// Copies the subclass's paste permission straight into the shared state; it is
			// recalculated on each call and never cached here.
			if (TextualPastePermitted)
			{
				ApplicationStateManager.Instance.ControlAcceptsString = true;
			}
			else
			{
				ApplicationStateManager.Instance.ControlAcceptsString = false;
			}

			// Only the default selection list is read (false), not the forced superset described
			// on CurrentSelection.
			IProjectDataObjectBaseRO[] lcSelection = CurrentSelection(false);
			ArrayList lcSelectedTypes = new ArrayList();
			eDataModelItemType lcItemType = eDataModelItemType.None;

			// Builds a list of distinct item types: each selected object is mapped to its data
			// model type, and None results are dropped.
			foreach (IProjectDataObjectBaseRO lcItem in lcSelection)
			{
				ProjectDataObjectBase lcDataBase = (ProjectDataObjectBase)lcItem;
				lcItemType = DataObjectBase.DataModelTypeFromObject(lcDataBase);

				// Inside a header, a null selection entry while a bullet box holds focus counts as
				// a bullet, so bullet commands stay active even when no bullet object is selected
				// yet.
				if (this is HeaderBase && lcDataBase == null && this.ActiveControl != null && this.ActiveControl is BulletBoxControl)
				{
					lcItemType = eDataModelItemType.Bullet;
				}

				// IndexOf keeps each type at most once; selecting three bullets yields a single
				// Bullet entry.
				if (lcSelectedTypes.IndexOf(lcItemType) < 0 && lcItemType != eDataModelItemType.None)
				{
					lcSelectedTypes.Add(lcItemType);
				}
			}

			// ORs the distinct types into one value; with bullets and events selected together the
			// result is Bullet | Event, and an empty selection gives None.
			eDataModelItemType lcCombinedType = eDataModelItemType.None;
			foreach (eDataModelItemType lcType in lcSelectedTypes)
			{
				lcCombinedType = lcType | lcCombinedType;
			}

			// Read before the selection is published, then applied after SetIndentChanged, so the
			// override set by the subclass is the last state written.
			TalraBex.Controller.eASMProperties lcOverride = StateOverride();

			// The first selected object's Guid identifies the selection; an empty array, or a null
			// first entry, publishes Guid.Empty with the combined type.
			if (lcSelection.Length > 0 && lcSelection[0] != null)
			{
				ApplicationStateManager.Instance.SetCurrentSelection(lcCombinedType, ((DataObjectBase)lcSelection[0]).Guid);
			}
			else
			{
				ApplicationStateManager.Instance.SetCurrentSelection(lcCombinedType, Guid.Empty);
			}

			// Indent permissions depend on the same selection, so they are recalculated on every
			// selection change.
			SetIndentChanged();
			ApplicationStateManager.Instance.Override = lcOverride;

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.SetSelectionChanged");
		}

		/// <summary>
		/// Sets the indent and outdent flags from the current selection: each is true if at least
		/// one selected bullet could move that way, and both are false when nothing selected is a
		/// bullet.
		/// </summary>
		protected void SetIndentChanged()
		{
			Trace.Write(eTraceLevel.Diagnostics, "TalraBexComplexControlBase.SetIndentChanged()");
			bool lcIndentAllowed = false;
			bool lcOutdentAllowed = false;

			// Each entry is cast to ProjectDataObjectBase before the bullet test; objects that are
			// not bullets add nothing to either flag.
			foreach (IProjectDataObjectBaseRO lcData in CurrentSelection(false)) {
				ProjectDataObjectBase lcDataBase = (ProjectDataObjectBase)lcData;
				if (lcDataBase is IBulletRO)
				{
					// With levels 0 and MaxIndentLevel both selected, indent is allowed (because
					// of the 0) and outdent is allowed (because of the maximum).
					lcIndentAllowed |= (((IBulletRO)lcDataBase).IndentLevel < BulletBoxControl.MaxIndentLevel);
					lcOutdentAllowed |= (((IBulletRO)lcDataBase).IndentLevel > 0);
				}
			}

			ApplicationStateManager.Instance.CurrentSelectionIndentAllowed = lcIndentAllowed;
			ApplicationStateManager.Instance.CurrentSelectionOutdentAllowed = lcOutdentAllowed;

			Trace.Write(eTraceLevel.Diagnostics, "TalraBexComplexControlBase.SetIndentChanged()");
		}

		/// <summary>
		/// State to set for override of application manager
		/// </summary>
		/// <returns></returns>
		protected virtual TalraBex.Controller.eASMProperties StateOverride()
		{
			// The default override is zero, meaning no property is overridden; subclasses return
			// flags to force state manager properties.
			return 0;
		}

		/// <summary>
		/// If the control does not have focus, clear it's selection state
		/// from the state manager.
		/// </summary>
		protected void SetSelectionChangedNull()
		{
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.SetSelectionChangedNull");

			// Publishes an empty selection so selection-based commands are disabled while no
			// complex control has focus.
			ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.None, Guid.Empty);

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.SetSelectionChangedNull");
		}

		/// <summary>
		/// Clears the accepted data types and the string-paste flag together; called from Leave.
		/// </summary>
		protected void SetControlAcceptsNull()
		{
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexControlBase.SetControlAcceptsNull()");

			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.None;
			ApplicationStateManager.Instance.ControlAcceptsString = false;

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexControlBase.SetControlAcceptsNull()");
		}

		/// <summary>
		/// Resets the active control type to None; called first in the Leave handler.
		/// </summary>
		protected void SetActiveControlTypeNull()
		{
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexControlBase.SetControlTypeNull()");

			ApplicationStateManager.Instance.ActiveControl = eControlType.None;					

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexControlBase.SetControlTypeNull()");
		}

		public virtual int PageNumber
		{
			get { Trace.Write(eTraceLevel.Verbose, "Get the property PageNumber"); return mPageNumber; }
			set { Trace.Write(eTraceLevel.Information, "Set the property PageNumber"); mPageNumber = value; }
		}

		public int TotalPageNumber
		{
			get { Trace.Write(eTraceLevel.Verbose, "Get the property TotalPageNumber"); return mTotalPageNumber; }
			set { Trace.Write(eTraceLevel.Information, "Set the property TotalPageNumber"); mTotalPageNumber = value; }
		}

		/// <summary>
		/// Get the control state
		/// </summary>
		public ControlState ControlState
		{
			get { return mControlState; }
		}

		/// <summary>
		/// Update state of control
		/// </summary>
		/// <param name="xiState"></param>
		public virtual void UpdateControlState(ControlState xiState)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.UpdateControlState");
			#endregion

			// A null state is ignored, so the previous state and font stay in place.
			if (xiState != null)
			{
				// Font and colour are replaced only when the state carries a font; a state without
				// one keeps the current font and colour, but still becomes the control state.
				if (xiState.ControlFont != null)
				{
					// The state's font goes through ResizeManager.GetFont rather than being used
					// as is.
					mControlFont = ResizeManager.GetFont(xiState.ControlFont);
					mControlFontColour = xiState.ControlFontColour;
				}
				mControlState = xiState;
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit:  TalraBexComplexControlBase.UpdateControlState");
			#endregion
		}

		/// <summary>
		/// Resize this control from the control state
		/// </summary>
		public virtual void SizeControlFromState()
		{
			// Without a control state there are no ratios to size from, so nothing happens.
			if (mControlState != null)
			{
				// The flag makes the Resize event raised by the Size assignment below skip
				// ResizeInternal, so sizing from state does not trigger a second layout pass.
				mResizing = true;
				this.SuspendLayout();

				int lcSlideWidth;
				int lcSlideHeight;
				Size lcRequired;
				Size lcSlideSize;

				lcSlideSize = ResizeManager.SlideSize;
				// Both dimensions are reduced by 2 pixels before the ratios are applied.
				lcSlideWidth = lcSlideSize.Width - 2;
				lcSlideHeight = ResizeManager.SlideSize.Height - 2;
				// Example: an 802x602 slide with width ratio 0.5 and height ratio 0.25 gives
				// 800*0.5 = 400 by 600*0.25 = 150; the int casts truncate any fraction.
				lcRequired = new Size((int)(lcSlideWidth * mControlState.WidthRatio), (int)(lcSlideHeight * mControlState.HeightRatio));
				// Size is assigned only when it differs, which avoids an extra Resize event when
				// nothing changed.
				if (Size != lcRequired)
				{
					Size = lcRequired;
				}
				
				// Layout resumes before the flag is cleared, so resize events raised during the
				// resumed layout are still ignored by DoResize.
				this.ResumeLayout();
				mResizing = false;
			}
		}

		/// <param name="xiData"></param>
		public virtual void BindData(FilterableCollection xiData)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.BindData()");
			#endregion

			// The base binding only fits the displayed data to the current size; the collection
			// argument is not used here, and subclasses override to bind it.
			FitDataToSpaceAvailable();

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.BindData()");
			#endregion
		}

		/// <summary>
		/// Refresh the UI from displayed data
		/// </summary>
		public virtual void RefreshUIFromExistingData()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.RefreshUIFromExistingData");
			#endregion

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit:  TalraBexComplexControlBase.RefreshUIFromExistingData");
			#endregion
		}

		/// <summary>
		/// Refresh the UI from data
		/// </summary>
		/// <param name="xiItem"></param>
		public void RefreshUIFromData(IProjectDataObjectBaseRO xiItem)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.RefreshUIFromData");
			#endregion

			// While the data interface reports an update in progress, refreshes are deferred until
			// OnUpdateComplete is raised, so the UI does not redraw half-updated data.
			if (Interface.Instance.UpdatingFlag)
			{
				// Removing before adding keeps at most one subscription, however many refreshes
				// are requested during one update.
				Interface.Instance.OnUpdateComplete -= mOnUpdateComplete;
				Interface.Instance.OnUpdateComplete += mOnUpdateComplete;

				// Each item is queued at most once; requesting the same item several times during
				// an update causes a single refresh.
				if (!mItemsToUpdate.Contains(xiItem))
				{
					mItemsToUpdate.Add(xiItem);
				}
			}
			else
			{
				// Outside an update the refresh happens at once, on the calling thread.
				RefreshUIFromDataInternal(xiItem);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit:  TalraBexComplexControlBase.RefreshUIFromData");
			#endregion
		}

		/// <summary>
		/// Items whose refresh is waiting for the current data update to finish; filled by
		/// RefreshUIFromData and drained by Instance_OnUpdateComplete.
		/// </summary>
		private ArrayList mItemsToUpdate = new ArrayList();

		/// <summary>
		/// Event notifier for completion of update
		/// </summary>
		public void Instance_OnUpdateComplete()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.OnUpdateComplete()");
			#endregion

			// Replays the queued refreshes in the order they were requested.
			foreach (IProjectDataObjectBaseRO lcItem in mItemsToUpdate)
			{
				RefreshUIFromDataInternal(lcItem);	
			}

			// A new list replaces the drained one, so the next update starts with an empty queue.
			mItemsToUpdate = new ArrayList();

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.OnUpdateComplete()");
			#endregion
		}

		/// <param name="xiItem"></param>
		protected virtual void RefreshUIFromDataInternal(IProjectDataObjectBaseRO xiItem)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.RefreshUIFromDataInternal");
			#endregion

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit:  TalraBexComplexControlBase.RefreshUIFromDataInternal");
			#endregion
		}

		/// <summary>
		/// Cnacel the current action
		/// </summary>
		public abstract void CancelAction();

		/// <summary>
		/// Tidy up before destruction.
		/// </summary>
		public virtual void TidyUp()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.TidyUp()");
			#endregion

			// Detaches the resize handler; this works because delegates that wrap the same method
			// on the same instance compare equal.
			Resize -= new EventHandler(DoResize);
			mOnUpdateComplete = null;
			mControlState = null;

			// Focus moves to the parent form, or else to the main form, before the children are
			// disposed, so focus is not left on a control that is being torn down.
			if (ContainsFocus)
			{
				if (this.ParentForm != null)
				{
					this.ParentForm.Focus();
				}
				else if (ApplicationStateManager.Instance.MainForm != null)
				{
					ApplicationStateManager.Instance.MainForm.Focus();
				}
			}

			// The data-change and batch events are detached here; the UDSO, focus, scroll and
			// view-change events keep their subscribers.
			OnControlBatchEnd = null;
			OnControlBatchStart = null;
			OnControlChanged = null;
			OnControlComplexEvent = null;
			OnControlDestroyed = null;
			OnControlItemCreated = null;
			OnControlStateChanged = null;

			// The children are copied to an array first, because disposing a child removes it from
			// Controls, which would change the collection during enumeration.
			Control[] lcChildren = new Control[Controls.Count];
			Controls.CopyTo(lcChildren, 0);
			foreach (Control lcControl in lcChildren)
			{
				if (lcControl != null)
				{
					lcControl.Dispose();
				}
			}

			// Clearing afterwards empties the collection of any entries that disposal did not
			// already remove.
			Controls.Clear();

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.TidyUp()");
			#endregion
		}

		/// <summary>
		/// Get the format buttons for this control (override required).
		/// </summary>
		public virtual ControlFormatButtonInfo[] FormatButtons
		{
			get
			{
				// The base returns an empty array, not null, so callers can enumerate the result
				// without a null check.
				return new ControlFormatButtonInfo[0];
			}
		}

		/// <summary>
		/// Whether mouse wheel is handled by this control
		/// </summary>
		public virtual bool MouseWheelPermitted
		{
			get { return true; }
		}

		/// <summary>
		/// Display the control state from UI state object.
		/// </summary>
		public virtual void DisplayData()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.DisplayData()");
			#endregion

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.DisplayData()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected virtual void FireOnControlChanged(object xiSender, ControlChangedEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnControlChanged()");
			#endregion

			// This same null-check-then-invoke pattern is used by every Fire method below;
			// handlers run synchronously on the caller's thread, and with no subscribers nothing
			// happens.
			if (OnControlChanged != null)
			{
				OnControlChanged(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnControlChanged()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnControlComplex(object xiSender, ControlComplexEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnControlComplex()");
			#endregion

			if (OnControlComplexEvent != null)
			{
				OnControlComplexEvent(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnControlComplex()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnControlDestroyed(object xiSender, ControlDestroyedEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnControlDestroyed()");
			#endregion

			if (OnControlDestroyed != null)
			{
				OnControlDestroyed(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnControlDestroyed()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnControlItemCreated(object xiSender, ControlItemCreatedEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnControlItemCreated()");
			#endregion

			if (OnControlItemCreated != null)
			{
				OnControlItemCreated(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnControlItemCreated()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnControlStateChanged(object xiSender, ControlStateChangedEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnControlStateChanged()");
			#endregion

			if (OnControlStateChanged != null)
			{
				OnControlStateChanged(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnControlStateChanged()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnBatchStart(object xiSender, ControlBatchEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnBatchStart()");
			#endregion

			if (OnControlBatchStart != null)
			{
				OnControlBatchStart(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnBatchStart()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnBatchEnd(object xiSender, ControlBatchEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnBatchEnd()");
			#endregion

			if (OnControlBatchEnd != null)
			{
				OnControlBatchEnd(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FireOnBatchEnd()");
			#endregion
		}

		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void FireOnViewChangeRequested(object xiSender, ViewChangeEventArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FireOnViewChangedRequest()");
			#endregion

			if (OnViewChangeRequested != null)
			{
				OnViewChangeRequested(xiSender, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.FireOnViewChangedRequest()");
			#endregion
		}

		/// <summary>
		/// Fire the move to next item event.
		/// </summary>
		protected void FireOnFocusMoveNext()
		{
			{
				if (OnFocusMoveNext != null)
				{
					// Sends a new empty EventArgs with this control as sender; there is no Trace
					// output, unlike most Fire methods.
					OnFocusMoveNext(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Fire the move to previous item event.
		/// </summary>
		protected void FireOnFocusMovePrevious()
		{
			{
				if (OnFocusMovePrevious != null)
				{
					OnFocusMovePrevious(this, new EventArgs());
				}
			}						
		}

		/// <summary>
		/// Fire an event to scroll the surrounding control so that this control is in
		/// view
		/// </summary>
		protected virtual void OnScrollControlIntoViewRequested(ScrollControlIntoViewArgs e)
		{
			// Protected virtual, so subclasses can add behaviour around the request; the sender is
			// always this control.
			if (this.ScrollControlIntoViewRequested != null)
			{
				this.ScrollControlIntoViewRequested(this, e);
			}
		}

		protected void FireOnRequestUDSOSave()
		{
			if (OnRequestUDSOSave != null)
			{
				OnRequestUDSOSave(this, new EventArgs());
			}
		}

		protected void FireOnRequestUDSOApply()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexConplexControlBase.FireOnRequestUDSOApply()");
			#endregion

			if (OnRequestUDSOApply != null)
			{
				OnRequestUDSOApply(this, new EventArgs());
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.FireOnRequestUDSOApply()");
			#endregion
		}

		/// <param name="xiArgs"></param>
		protected void FireOnRequestUDSOImport(UDSOImportRequestArgs xiArgs)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexConplexControlBase.FireOnRequestUDSOApply()");
			#endregion

			if (OnRequestUDSOImport != null)
			{
				OnRequestUDSOImport(this, xiArgs);
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.FireOnRequestUDSOApply()");
			#endregion
		}

		/// <param name="xiStart"></param>
		/// <param name="xiEnd"></param>
		/// <param name="xiActivityGroup"></param>
		public virtual void AGDatesPopupCallback(DateTime xiStart, DateTime xiEnd, IActivityGroupRO xiActivityGroup)
		{			
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexConplexControlBase.AGDatesPopupCallback()");
			#endregion

			// Keys are ActivityGroup PropertyInfo objects and values are the new values; listeners
			// apply each pair to the activity group.
			ListDictionary lcChanges = new ListDictionary();

			lcChanges.Add(typeof(ActivityGroup).GetProperty("StartDate"), xiStart);
			lcChanges.Add(typeof(ActivityGroup).GetProperty("EndDate"), xiEnd);

			// The two date changes travel as one complex event inside a single batch, so listeners
			// can treat the start and end date as one edit.
			FireOnBatchStart(this, new ControlBatchEventArgs());
			// Sent as a ChangeAGDates complex event rather than a plain change, so listeners can
			// apply dedicated handling to date moves.
			FireOnControlComplex(this, new ControlComplexEventArgs(eComplexEventType.ChangeAGDates, xiActivityGroup, lcChanges));
			FireOnBatchEnd(this, new ControlBatchEventArgs());

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.AGDatesPopupCallback()");
			#endregion
		}

		/// <param name="xiDueDate"></param>
		/// <param name="xiEvent"></param>
		public virtual void EventDatesPopupCallback(DateTime xiDueDate, IEventRO xiEvent)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexConplexControlBase.EventDatesPopupCallback()");
			#endregion

			// A single DueDate change, keyed by the Event type's property and wrapped in its own
			// batch.
			ListDictionary lcChanges = new ListDictionary()
					                       {
					                           {
					                               typeof (DataModel.Objects.Event).GetProperty("DueDate"),
					                               xiDueDate
					                               },};

		    FireOnBatchStart(this, new ControlBatchEventArgs());
		    FireOnControlChanged(this, new ControlChangedEventArgs(xiEvent, lcChanges));
		    FireOnBatchEnd(this, new ControlBatchEventArgs());

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.EventDatesPopupCallback()");
			#endregion
		}

		/// <param name="xiCompletion"></param>
		/// <param name="xiPerformance"></param>
		/// <param name="xiActivityGroup"></param>
		public virtual void AGStatusPerformancePopupCallback(int xiCompletion, TalraBex.DataModel.Objects.ePerformance xiPerformance, IActivityGroupRO xiActivityGroup)
		{			
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.AGStatusPerformancePopupCallback()");
			#endregion

			// Completion and performance are sent as one plain change event on the activity group,
			// inside one batch, rather than as a complex event.
			ListDictionary lcChanges = new ListDictionary();

			lcChanges.Add(typeof(ActivityGroup).GetProperty("Completion"), xiCompletion);
			lcChanges.Add(typeof(ActivityGroup).GetProperty("Performance"), xiPerformance);

			FireOnBatchStart(this, new ControlBatchEventArgs());
			FireOnControlChanged(this, new ControlChangedEventArgs((IProjectDataObjectBaseRO)xiActivityGroup, lcChanges));
			FireOnBatchEnd(this, new ControlBatchEventArgs());

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexConplexControlBase.AGStatusPerformancePopupCallback()");
			#endregion
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void DragDropHandler(object sender, DragEventArgs e)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.DragDropHandler()");
			#endregion
			// Only adds tracing around the base drop handling.
			base.DragDropHandler (sender, e);
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.DragDropHandler()");
			#endregion
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void DoResize(object sender, EventArgs e)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.DoResize()");
			#endregion

			// Resize events that arrive before a control state exists, or during
			// SizeControlFromState, are ignored.
			if (mControlState != null && !mResizing)
			{
				ResizeInternal();
			}

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.DoResize()");
			#endregion
		}

		protected virtual void ResizeInternal()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.ResizeInternal()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.ResizeInternal()");
			#endregion
		}

		/// <summary>
		/// Checks if this control can accept the specified object
		/// </summary>
		/// <param name="xiDataObject"></param>
		/// <returns></returns>
		public virtual bool CanAcceptObject(ProjectDataObjectBase xiDataObject)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.CanAcceptObject()");
			#endregion

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.CanAcceptObject()");
			#endregion
			// By default no object is accepted; subclasses override to allow drops or adds.
			return false;
		}

		/// <param name="xiShowConfirmation">
		/// Parameter display confirmation box before deleting the 
		/// item/items.
		/// </param>
		public virtual void DeleteSelection(Boolean xiShowConfirmation)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.DeleteSelection()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.DeleteSelection()");
			#endregion
		}

		/// <summary>
		/// Request to add an item as a result of drag-n-drop
		/// </summary>
		/// <param name="xiPosition"></param>
		/// <param name="xiItemToAdd"></param>
		public virtual void AddObjectRequested(Point xiPosition, IProjectDataObjectBaseRO xiItemToAdd)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.AddObjectRequested()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.AddObjectRequested()");
			#endregion
		}

		/// <summary>
		/// Find the data object at the specified Control co-ordinate position
		/// </summary>
		/// <param name="xiMousePosition">
		/// Mouse position relative to the Control
		/// </param>
		/// <returns></returns>
		public virtual IProjectDataObjectBaseRO DataObjectAtPosition(Point xiMousePosition)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.DataObjectAtPosition()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.DataObjectAtPosition()");
			#endregion

			// The default finds no object at any position.
			return null;
		}

		/// <param name="xiMousePosition"></param>
		/// <returns></returns>
		public virtual ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
		{
			// By default every position gives the same standard menu.
			return GetStandardContextMenuItems();
		}

		/// <returns></returns>
		protected ContextMenuItem[] GetStandardContextMenuItems()
		{
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.GetContextMenuItemsFromPosition()");

			// The menu holds two always-enabled entries, print then export; the values are
			// identifiers, and each caller's lookup turns them into display text.
			ArrayList lcResult = new ArrayList();
			lcResult.Add(new ContextMenuItem("ContextMenuPrintIdentifier", eMenuEnabledType.True));
			lcResult.Add(new ContextMenuItem("ContextMenuExportSubMenuIdentifier", eMenuEnabledType.True));

			Trace.Write(eTraceLevel.Diagnostics, "Exit: TalraBexComplexControlBase.GetContextMenuItemsFromPosition(()");

			// ArrayList.ToArray with an element type returns an object that can be cast to the
			// typed array.
			return (ContextMenuItem[])lcResult.ToArray(typeof(ContextMenuItem));
		}
        
		/// <param name="xiNewFont"></param>
		/// <param name="xiNewColour"></param>
		/// <param name="xiApplyToAll"></param>
		public virtual void FontChangeSelection(Font xiNewFont, Color xiNewColour, bool xiApplyToAll)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FontChangeSelection()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FontChangeSelection()");
			#endregion
		}

		/// <param name="xiStyleChange"></param>
		/// <param name="xiNewColour"></param>
		public virtual void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.FontStyleChangeSelection()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.FontStyleChangeSelection()");
			#endregion
		}

		public virtual void HideSelection()
		{
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Entry: TalraBexComplexControlBase.HideSelection()");
			#endregion
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics, "Exit : TalraBexComplexControlBase.HideSelection()");
			#endregion
		}

		/// <summary>
		/// Get the set of data objects currently selected.
		/// </summary>
		/// <param name="xiForceSelection">
		/// Both SafeSchedule and SafeGantt maintain multiple selection
		/// lists and by default the selection is maintained in a subset
		/// of those data objects. Setting this parameter to TRUE populates both
		/// lists.
		/// </param>
		/// <returns></returns>
		public abstract IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection);

		/// <param name="xiIndent"></param>
		public virtual void ChangeItemIndent(eChangeIndent xiIndent)
		{

			#region Trace
			Trace.Write(eTraceLevel.Diagnostics,
			            "Entry: TalraBexComplexControlBase.ChangeItemIndent()");
			#endregion

			// The batch opens before the selection is read, so every indent change below reaches
			// listeners as one batch.
			FireOnBatchStart(this, new ControlBatchEventArgs());
			// Uses the default selection; entries that are not bullets are skipped.
			IProjectDataObjectBaseRO[] lcData = CurrentSelection(false);
			ArrayList lcChanges = new ArrayList();
			bool lcFireChanged = false;

			foreach(IProjectDataObjectBaseRO lcItem in lcData)
			{
				// furst find the base and the data
				IBulletRO lcSourceItem = lcItem as IBulletRO;

				// The as cast returns null for objects that are not bullets, so they produce no
				// event.
				if (lcSourceItem != null)
				{
					int lcIndentLevel = lcSourceItem.IndentLevel;

					// Indent stops at MaxIndentLevel and outdent stops at 0; a bullet already at
					// the limit keeps its level.
					if (xiIndent == eChangeIndent.Indent)
					{
						if (lcIndentLevel < BulletBoxControl.MaxIndentLevel)
						{
							lcIndentLevel ++;
							lcFireChanged = true;
						}
					}
					else if (xiIndent == eChangeIndent.Outdent)
					{
						// Example: outdent on a bullet at level 0 leaves it at 0 and lcFireChanged
						// stays false, yet a change event carrying 0 is still sent below.
						if (lcIndentLevel > 0)
						{
							lcIndentLevel --;
							lcFireChanged = true;
						}
					}

					// The property is looked up on the bullet's runtime type, not on Bullet, so
					// subclass property lookups apply.
					ListDictionary lcListDictionary =
						new ListDictionary {{lcSourceItem.GetType().GetProperty("IndentLevel"), lcIndentLevel}};

					// One change event is sent per bullet, even when its level did not change.
					FireOnControlChanged(this, new ControlChangedEventArgs(lcSourceItem, lcListDictionary));
				}
			}

			// The batch is closed before the indent flags are recalculated, so the flags read the
			// model after listeners applied the batch.
			FireOnBatchEnd(this, new ControlBatchEventArgs());
			// The indent and outdent flags are refreshed only when at least one level actually
			// changed.
			if (lcFireChanged)
			{
				SetIndentChanged();
			}
			#region Trace
			Trace.Write(eTraceLevel.Diagnostics,
			            "Exit : TalraBexComplexControlBase.ChangeItemIndent()");
			#endregion
		}

		/// <summary>
		/// Checks where the mouse is and displays the appropriate cursor
		/// for the container. Used on a MouseMove event.
		/// </summary>
		/// <param name="sender">The sender of the event, e.g. the control being MouseMove'd</param>
		/// <param name="e">The mouse event.</param>
		public void DisplayCursor(object sender, MouseEventArgs e)
		{
			// The sender can be any control, so that children can share this handler; a
			// non-control or disposed sender is ignored.
			Control lcControl = sender as Control;

			if (lcControl == null || lcControl.IsDisposed)
			{
				return;
			}

			Cursor lcCursor = null;
			// Converted to screen coordinates, so the subclass position tests get the same frame
			// of reference whichever child raised the event.
			Point lcCheckPoint = lcControl.PointToScreen(new Point(e.X, e.Y));

			// Modes are tested in priority order; in MultipleSelect, or in any mode not named
			// here, lcCursor stays null and the current cursor is kept.
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.AddObject)
			{
				if (CanAcceptAddItemAtPosition(lcCheckPoint))
				{
					lcCursor = ApplicationStateManager.Instance.ActiveCursor;
				}
				else
				{
					lcCursor = ApplicationStateManager.Instance.ActiveNoCursor;
				}
			}
			else if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.FormatPainter)
			{
				lcCursor = ApplicationStateManager.Instance.FormatPainterCursor;
			}
			else if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.DragAndDrop)
			{
				lcCursor = ApplicationStateManager.Instance.ActiveCursor;
			}
			else if (ApplicationStateManager.Instance.CurrentMode != eApplicationMode.MultipleSelect)
			{
				// Only Normal mode asks the subclass for a position-dependent cursor; a cursor
				// type not handled by the switch leaves lcCursor null.
				if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Normal)
				{
					eCursorType cType = CursorTypeFromPosition(lcCheckPoint);
					switch (cType)
					{
						case eCursorType.DateRectangle:
							lcCursor = ApplicationStateManager.Instance.CalendarCursor;
							break;

						case eCursorType.Move:
							lcCursor = Cursors.SizeAll;
							break;

						case eCursorType.ResizeE:
							lcCursor = ApplicationStateManager.Instance.ResizeECursor;
							break;

						case eCursorType.ResizeW:
							lcCursor = ApplicationStateManager.Instance.ResizeWCursor;
							break;
						case eCursorType.Standard:
							lcCursor = Cursors.Default;
							break;
						case eCursorType.Text:
							lcCursor = Cursors.IBeam;
							break;
					}
				}
			}
			if (lcControl != null)
			{
				if (lcCursor != null)
				{
					lcControl.Cursor = lcCursor;
				}
			}
		}

		/// <summary>
		/// Smoothing independant paint to bitmap
		/// </summary>
		/// <param name="xiControl"></param>
		/// <param name="xiGraphics"></param>
		/// <param name="xiX"></param>
		/// <param name="xiY"></param>
		public void PaintControlToBitmap(Control xiControl, Graphics xiGraphics, int xiX, int xiY, float xiScale, bool xiPrinting)
		{
			// The instance overload passes this control as the object whose protected paint
			// methods are used on the other controls.
			PaintControlToBitmap(xiControl, xiGraphics, xiX, xiY, xiScale, xiPrinting, this);
		}

		/// <summary>
		/// Smoothing independant paint to bitmap
		/// </summary>
		/// <param name="xiControl"></param>
		/// <param name="xiGraphics"></param>
		/// <param name="xiX"></param>
		/// <param name="xiY"></param>
		public static void PaintControlToBitmap(Control xiControl, Graphics xiGraphics, int xiX, int xiY, float xiScale, bool xiPrinting, TalraBexComplexControlBase xiControlToCallAgainst)
		{
			// Paints xiControl and its visible children onto xiGraphics at (xiX, xiY), scaled by
			// xiScale; bullet boxes, text boxes and combos are drawn by hand, and other controls
			// are rendered into an intermediate bitmap that is then composed onto the target.
			Trace.Write(eTraceLevel.Diagnostics, "Entry: PaintControlToBitmap");

			// Children whose TalraBexControlTag disables printing are left out of print output
			// entirely, along with all of their own children.
			if (xiPrinting && xiControl.Tag != null && (xiControl.Tag is TalraBexControlTag) && ((TalraBexControlTag)xiControl.Tag).PrintControl == false)
			{
				return;
			}

			// Bullet boxes render themselves: the graphics is scaled and the position is divided
			// by the scale, so it lands back on (xiX, xiY); for example, xiX 50 at scale 0.5
			// becomes 100, and the transform maps it back to 50.
			if (xiControl is BulletBoxControl)
			{
				// The incoming transform is saved and restored afterwards, so the scaling added
				// here does not affect later siblings.
				Matrix lcIdentity = xiGraphics.Transform;

				if (xiScale != 1) 
				{
					xiGraphics.ScaleTransform(xiScale, xiScale);
				}
				BulletBoxControl lcControl = (BulletBoxControl)xiControl;

				// The two flags are opposites: printing passes xiPrinting true and the next flag
				// false, and screen capture passes the reverse.
				lcControl.BulletBoxToGraphics(xiGraphics, new RectangleF(xiX / xiScale, xiY / xiScale, xiControl.Width, xiControl.Height), xiPrinting, !xiPrinting, true);

				xiGraphics.Transform = lcIdentity;
			}
			else if (xiControl is TextBox)
			{
				TextBox lcControl = (TextBox)xiControl;
				string lcText = lcControl.Text;
				Color lcBackColour = lcControl.BackColor;
				Color lcForeColour = lcControl.ForeColor;
				Matrix lcIdentity = xiGraphics.Transform;

				if (xiScale != 1) 
				{
					xiGraphics.ScaleTransform(xiScale, xiScale);
				}
				xiGraphics.SmoothingMode = SmoothingMode.AntiAlias;	
				xiGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;						

				SolidBrush lcBackBrush = new SolidBrush(lcBackColour);

				// The int casts truncate the unscaled origin; xiX 25 at scale 0.5 gives 50, and 5
				// at scale 0.3 gives (int)16.67 = 16.
				xiGraphics.FillRectangle(lcBackBrush, (int)(xiX / xiScale), (int)(xiY / xiScale), lcControl.Width, lcControl.Height);

				SolidBrush lcForeBrush = new SolidBrush(lcForeColour);
				StringFormat lcFormat = new StringFormat();
				lcFormat.Alignment = StringAlignment.Near;
				lcFormat.LineAlignment = StringAlignment.Center;

				// The text is drawn 2 units right of and 1 unit below the fill origin, single-line
				// and vertically centred.
				xiGraphics.DrawString(
					lcText,
					lcControl.Font,
					lcForeBrush,
					new RectangleF((int)(xiX / xiScale) + 2, (int)(xiY / xiScale) + 1, lcControl.Width, lcControl.Height),
					lcFormat);
				// Restores the caller's transform; the smoothing and pixel-offset modes set above
				// are left as changed.
				xiGraphics.Transform = lcIdentity;
			}
			else if (xiControl is UltraComboEditor || xiControl is ComboBox)
			{
				// Both combo kinds are drawn as a flat box filled with the background colour,
				// showing either text or a performance image.
				SmoothingMode lcSmoothingMode = xiGraphics.SmoothingMode;
				PixelOffsetMode lcPixelOffsetMode = xiGraphics.PixelOffsetMode;

				Image lcImage = null;
				// White is the fallback background; it is replaced only when the selected value is
				// a performance value.
				Color lcBackColour = Color.White;
				Color lcForeColour = xiControl.ForeColor;
				string lcText = "";

				Matrix lcIdentity = xiGraphics.Transform;

				if (xiScale != 1) 
				{
					xiGraphics.ScaleTransform(xiScale, xiScale);
				}

				// For the Infragistics combo, only the selected item's DataValue is used; with
				// nothing selected the box is drawn white with empty text.
				if (xiControl is UltraComboEditor)
				{
					UltraComboEditor lcControl = xiControl as UltraComboEditor;

					// A status item supplies text in the default item colour, while a performance
					// value supplies an image and a background colour instead of text.
					if (lcControl.SelectedItem != null)
					{
						if (lcControl.SelectedItem.DataValue is ComboBoxStatusItem)
						{
							lcText = ((ComboBoxStatusItem)lcControl.SelectedItem.DataValue).StatusText;
							lcForeColour = CustomSettings.Colours.DefaultItemText;
						}
						else if (lcControl.SelectedItem.DataValue is ePerformance)
						{
							ePerformance lcPerformance = (ePerformance)lcControl.SelectedItem.DataValue;

							// An ePerformance value outside these four keeps the white background
							// and, having no image, draws the empty text.
							if (lcPerformance == ePerformance.None)
							{
								lcImage = PerformanceGraphics.NoneImage;
								lcBackColour = PerformanceGraphics.NoneColour;
							}
							else if (lcPerformance == ePerformance.Good)
							{
								lcImage = PerformanceGraphics.GoodImage;
								lcBackColour = PerformanceGraphics.GoodColour;
							}
							else if (lcPerformance == ePerformance.Neutral)
							{
								lcImage = PerformanceGraphics.NeutralImage;
								lcBackColour = PerformanceGraphics.NeutralColour;
							}
							else if (lcPerformance == ePerformance.Bad)
							{
								lcImage = PerformanceGraphics.BadImage;
								lcBackColour = PerformanceGraphics.BadColour;
							}						
						}
					}
				}
				else
				{
					// For a standard ComboBox the displayed text of the control is drawn.
					lcText = ((ComboBox)xiControl).Text;
				}
				{
					xiGraphics.SmoothingMode = SmoothingMode.AntiAlias;	
					xiGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;						

					SolidBrush lcBackBrush = new SolidBrush(lcBackColour);
					// The box comes from the control's Bounds in its parent's coordinates, not
					// from xiX and xiY.
					Rectangle lcBounds = xiControl.Bounds;
					// Inset by one unit on each side: bounds (10,10,100,20) become (11,11,98,18).
					lcBounds.X+=1;
					lcBounds.Width-=2;
					lcBounds.Y+=1;
					lcBounds.Height-=2;

					xiGraphics.FillRectangle(lcBackBrush, lcBounds);

					SolidBrush lcForeBrush = new SolidBrush(lcForeColour);
					StringFormat lcFormat = new StringFormat();
					lcFormat.Alignment = StringAlignment.Near;
					lcFormat.LineAlignment = StringAlignment.Center;

					// An image takes the place of the text; it is stretched over the whole inset
					// box.
					if (lcImage != null)
					{
						xiGraphics.DrawImage(
							lcImage,
							lcBounds,
							0,
							0,
							lcImage.Width,
							lcImage.Height,
							GraphicsUnit.Pixel);
					}
					else 
					{
						xiGraphics.DrawString(
							lcText,
							xiControl.Font,
							lcForeBrush,
							lcBounds,
							lcFormat);
					}
					xiGraphics.Transform = lcIdentity;

				}
			}
			else if (xiControl.Width > 0 && xiControl.Height > 0 && xiControl.Visible)
			{
				// The bitmap is sized in scaled pixels and rounded up, so no edge is cut: 201x100
				// at scale 0.5 gives Ceiling(100.5) = 101 by 50.
				using (Bitmap lcBitmap = new Bitmap((int)Math.Ceiling(xiControl.Width * xiScale), (int)Math.Ceiling(xiControl.Height * xiScale), PixelFormat.Format32bppPArgb))
				{
					int lcOffset = 0;
					// A panel with a single fixed border shifts its children by one unit so they
					// do not overlap the border line.
					if (xiControl is System.Windows.Forms.Panel && ((System.Windows.Forms.Panel)xiControl).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
					{
						lcOffset = 1;
					}

					using (Graphics lcGraphics = Graphics.FromImage(lcBitmap))
					{
						// The destination graphics is switched to display units before the bitmap
						// is composed onto it, and this unit remains set after the method returns.
						xiGraphics.PageUnit = GraphicsUnit.Display;

						// When the scale differs from 1, the control's own pixels are scaled
						// through the bitmap graphics transform; the children are positioned with
						// explicit multiplication later.
						if (xiScale != 1) 
						{
							lcGraphics.ScaleTransform(xiScale, xiScale);

							#region .NET 1.x Compatible checks
							// InvokePaint and InvokePaintBackground are protected members of
							// Control, which is why these calls go through an instance of this
							// class.
							if (Environment.Version.Major < 2)
							{
								xiControlToCallAgainst.InvokePaintBackground(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
								xiControlToCallAgainst.InvokePaint(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
							}
							else
							{
								// On runtimes version 2 and above, these listed types are drawn by
								// hand or painted after a manual background fill, instead of by
								// calling InvokePaintBackground.
								if (	xiControl is TitleControl ||
									xiControl is TitleStatusControl ||
									xiControl is AGStatusControl ||
									xiControl is Label ||
									xiControl is Panel ||
									xiControl is Legend.Legend ||
									xiControl is PictureBox ||
									xiControl is Splitter)
								{
									if (xiControl is Label)
									{
										// Labels are drawn straight onto the destination graphics
										// at their scaled parent position; Left 10, Top 4, size
										// 80x20 at scale 0.5 gives (5, 2, 40, 10), and their own
										// bitmap receives nothing.
										RectangleF lcValue = new RectangleF(xiControl.Left * xiScale, xiControl.Top * xiScale, xiControl.Width * xiScale, xiControl.Height * xiScale);
										xiGraphics.FillRectangle(new SolidBrush(xiControl.BackColor), lcValue);

										Label lcLabel = (Label)xiControl;

										string lcRealText = lcLabel.Text;

										StringFormat lcFormat = new StringFormat();
            
										SolidBrush blackBrush = new SolidBrush(lcLabel.ForeColor);

										// Single-line labels are drawn on one line with an
										// ellipsis when the text does not fit, and their TextAlign
										// is ignored.
										if (lcLabel is SingleLineLabel)
										{
											lcFormat.Trimming = StringTrimming.EllipsisCharacter;
											lcFormat.Alignment = StringAlignment.Near;
											lcFormat.LineAlignment = StringAlignment.Center;
											lcFormat.FormatFlags = StringFormatFlags.NoWrap;
										}
										else
										{
											// Maps each ContentAlignment to its horizontal and
											// vertical string alignment; the nine cases cover
											// every standard value.
											switch (lcLabel.TextAlign)
											{
												case ContentAlignment.BottomCenter:
													lcFormat.Alignment = StringAlignment.Center;
													lcFormat.LineAlignment = StringAlignment.Far;
													break;

												case ContentAlignment.MiddleCenter:
													lcFormat.Alignment = StringAlignment.Center;
													lcFormat.LineAlignment = StringAlignment.Center;
													break;

												case ContentAlignment.TopCenter:
													lcFormat.Alignment = StringAlignment.Center;
													lcFormat.LineAlignment = StringAlignment.Near;
													break;

												case ContentAlignment.BottomLeft:
													lcFormat.Alignment = StringAlignment.Near;
													lcFormat.LineAlignment = StringAlignment.Far;
													break;

												case ContentAlignment.MiddleLeft:
													lcFormat.Alignment = StringAlignment.Near;
													lcFormat.LineAlignment = StringAlignment.Center;
													break;

												case ContentAlignment.TopLeft:
													lcFormat.Alignment = StringAlignment.Near;
													lcFormat.LineAlignment = StringAlignment.Near;
													break;

												case ContentAlignment.BottomRight:
													lcFormat.Alignment = StringAlignment.Far;
													lcFormat.LineAlignment = StringAlignment.Far;
													break;

												case ContentAlignment.MiddleRight:
													lcFormat.Alignment = StringAlignment.Far;
													lcFormat.LineAlignment = StringAlignment.Center;
													break;

												case ContentAlignment.TopRight:
													lcFormat.Alignment = StringAlignment.Far;
													lcFormat.LineAlignment = StringAlignment.Near;
													break;
											}
										}
										// A font scaled in points is used because the destination
										// graphics has no scale transform here: a 10pt label at
										// scale 0.5 is drawn at 5pt.
										Font lcFont = new Font(lcLabel.Font.Name, lcLabel.Font.SizeInPoints * xiScale, lcLabel.Font.Style);
										try
										{
											xiGraphics.DrawString(lcRealText, lcFont, blackBrush, lcValue, lcFormat);
										}
										finally
										{
											if (lcFont != null)
											{
												((IDisposable)lcFont).Dispose();
											}
										}
									}
									else if (!(xiControl is Label))
									{
										//Cannot call fill background for Custom Controls in .Net 2
										Rectangle lcValue = new Rectangle(0, 0, (int)(xiControl.Width * xiScale), (int)(xiControl.Height * xiScale));
										// The background is filled in bitmap pixels, which are
										// already scaled, over a rectangle sized by explicit
										// multiplication.
										lcGraphics.FillRectangle(new SolidBrush(xiControl.BackColor), lcValue);
										// Every listed type except PictureBox is painted after the
										// fill; a PictureBox is painted only when its parent is a
										// LegendLabel, and otherwise shows only its background
										// colour.
										if (!(xiControl is PictureBox) || xiControl.Parent is LegendLabel)
										{
											xiControlToCallAgainst.InvokePaint(xiControl, new PaintEventArgs(lcGraphics, lcValue));
										}
									}
								}
								//Normal controls
								else
								{
									// Other controls use their own background and paint routines,
									// in device units within the scaled bitmap graphics.
									xiControlToCallAgainst.InvokePaintBackground(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
									xiControlToCallAgainst.InvokePaint(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
								}
							}	
							#endregion				
						}
						else
						{
							// At scale 1 every control kind uses its own background and paint
							// routines into the bitmap.
							xiControlToCallAgainst.InvokePaintBackground(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
							xiControlToCallAgainst.InvokePaint(xiControl, new PaintEventArgs(lcGraphics, new Rectangle(0, 0, xiControl.Width, xiControl.Height)));
						}

						// The transform is cleared because child positions below are multiplied by
						// xiScale explicitly; keeping the scale would apply it twice.
						lcGraphics.ResetTransform();

						// Visible children other than splitters are drawn first; splitters are
						// drawn in a second pass so they appear above their siblings.
						foreach (Control lcChild in xiControl.Controls)
						{
							// Hidden children are skipped entirely, including any print-attribute
							// fill or border.
							if (lcChild.Visible && !(lcChild is Splitter))
							{
								bool lcShouldPrint = true;
								TalraBex.Common.PrintAttribute lcPrintAttribute = null;

								// When printing a TalraBexControlBase, a child is printed only if
								// it has no print attribute, or if its attribute is enabled.
								if (xiPrinting && xiControl is TalraBexControlBase)
								{
									// When printing a TalraBexControlBase, a child is printed only
									// if its print attribute is missing or enabled; outside
									// printing every child is drawn.
									lcShouldPrint = false;

									lcPrintAttribute = ((TalraBexControlBase)xiControl).FindPrintAttribute(lcChild);
									if (lcPrintAttribute == null || (lcPrintAttribute != null && lcPrintAttribute.Enabled))
									{
										lcShouldPrint = true;
									}
								}

								if (lcShouldPrint)
								{
									// A child that throws while painting is skipped, so the rest
									// of its parent still renders.
									try
									{
										// The recursion draws onto this bitmap, with the child's
										// position plus border offset scaled: a child at (10, 20)
										// inside a bordered panel at scale 0.5 lands at (5, 10).
										PaintControlToBitmap(lcChild, lcGraphics, (int)((lcChild.Location.X + lcOffset) * xiScale), (int)((lcChild.Location.Y + lcOffset) * xiScale), xiScale, xiPrinting, xiControlToCallAgainst);
									}
									catch (Exception)
									{
									}
								}

								// Print attributes add a fill and a border, whether or not the
								// child itself was drawn.
								if (lcPrintAttribute != null)
								{
									Point lcLocation = lcChild.Location;
									// The width and height are reduced by the border offset before
									// scaling, so the frame stays inside a bordered parent.
									Rectangle lcRect = new Rectangle((int)((lcLocation.X + lcOffset) * xiScale), (int)((lcChild.Location.Y + lcOffset) * xiScale), (int)((lcChild.Width - lcOffset) * xiScale), (int)((lcChild.Height - lcOffset) * xiScale));
									// A child left out of print can be covered with the parent's
									// background colour, so nothing of it shows through.
									if (lcPrintAttribute.PrintFillWithBackColour && !lcShouldPrint)
									{
										SolidBrush lcBrush = new SolidBrush(xiControl.BackColor);
										try
										{
											lcGraphics.FillRectangle(lcBrush, lcRect);
										}
										finally
										{
											if (lcBrush != null)
											{
												((IDisposable)lcBrush).Dispose();
											}
										}
									}
									// Border thickness scales with the output: width 2 at scale
									// 0.5 becomes a 1-unit pen.
									if (lcPrintAttribute.BorderWidth > 0)
									{
										Pen lcBorder = new Pen(lcPrintAttribute.BorderColour, lcPrintAttribute.BorderWidth * xiScale);
										try
										{
											lcGraphics.DrawRectangle(lcBorder, lcRect);
										}
										finally
										{
											if (lcBorder != null)
											{
												((IDisposable)lcBorder).Dispose();
											}
										}
									}
								}
							}
						}
						// Second pass: visible splitters are filled with their background colour,
						// at positions rounded up with Ceiling.
						foreach (Control lcChild in xiControl.Controls)
						{
							if (lcChild.Visible && lcChild is Splitter)
							{
								try
								{
									lcGraphics.FillRectangle(new SolidBrush(lcChild.BackColor),
															(float)Math.Ceiling((lcChild.Location.X + lcOffset) * xiScale),
															(float)Math.Ceiling((lcChild.Location.Y + lcOffset) * xiScale),
															lcChild.Width * xiScale,
															lcChild.Height * xiScale);
									// A splitter whose ForeColor is black, empty or the print
									// border colour also gets a one-scaled-unit line in the print
									// border colour.
									if (lcChild.ForeColor.ToArgb() == Color.Black.ToArgb()
										|| lcChild.ForeColor.ToArgb() == Color.Empty.ToArgb()
										|| lcChild.ForeColor.ToArgb() == CustomSettings.Colours.PrintBorder.ToArgb())
									{
										// The line runs along the longer side: a 200x4 splitter at
										// scale 1 gets a 200x1 strip along its top, and a 4x200
										// splitter gets a 1x200 strip on its left.
										if (lcChild.Width > lcChild.Height)
										{
											lcGraphics.FillRectangle(new SolidBrush(CustomSettings.Colours.PrintBorder),
																	(float)Math.Ceiling((lcChild.Location.X + lcOffset) * xiScale),
																	(float)Math.Ceiling((lcChild.Location.Y + lcOffset) * xiScale),
																	lcChild.Width * xiScale,
																	xiScale);
										}
										else
										{
											lcGraphics.FillRectangle(new SolidBrush(CustomSettings.Colours.PrintBorder),
																	(float)Math.Ceiling((lcChild.Location.X + lcOffset) * xiScale),
																	(float)Math.Ceiling((lcChild.Location.Y + lcOffset) * xiScale),
																	xiScale,
																	lcChild.Height * xiScale);
										}
									}
								}
								catch (Exception)
								{
								}
							}
						}

						// Draw a single pixel border around <Panels> for print attributes
						if (xiControl is Panel)
						{
							// Only panels with a single fixed border get this redrawn frame; their
							// children were shifted by one unit earlier to leave room for it.
							Panel lcPanel = (Panel)xiControl;
							if (lcPanel.BorderStyle == BorderStyle.FixedSingle)
							{
								if (xiScale != 1) 
								{
									lcGraphics.ScaleTransform(xiScale, xiScale);
								}
								// A panel at the top of its parent draws its frame along its
								// outermost pixels; any other panel draws it inset by one unit.
								if (lcPanel.Top == 0) //Draw the border inside (white border)
								{
									lcGraphics.DrawRectangle(new Pen(CustomSettings.Colours.PrintBorder), 0, 0, lcPanel.Width - 1, lcPanel.Height - 1);
								}
								else //Draw the border outside(black border)
								{
									// Antialiasing is turned off for the inset frame, so the
									// fractional rectangle stays a crisp line, and the previous
									// mode is restored afterwards.
									SmoothingMode lcSmoothingMode = lcGraphics.SmoothingMode;
									lcGraphics.SmoothingMode = SmoothingMode.None;

									lcGraphics.DrawRectangle(new Pen(CustomSettings.Colours.PrintBorder), 1, 1, lcPanel.Width - 1.5f, lcPanel.Height - 1.5f);
									lcGraphics.SmoothingMode = lcSmoothingMode;
								}
								lcGraphics.ResetTransform();
							}
						}
					}
					// The bitmap is already scaled, so it is drawn at its own pixel size, without
					// further scaling.
					xiGraphics.DrawImage(lcBitmap, xiX, xiY, lcBitmap.Width, lcBitmap.Height);
				}
			}
		}

		/// <param name="xiPosition"></param>
		/// <returns></returns>
		protected virtual bool CanAcceptAddItemAtPosition(Point xiPosition)
		{
			// The default refuses adds at every position, so in AddObject mode DisplayCursor shows
			// the no-entry cursor.
			return false;
		}

		/// <summary>
		/// Get the cursor type to use for the current position
		/// </summary>
		/// <param name="xiPosition"></param>
		/// <returns></returns>
		protected virtual eCursorType CursorTypeFromPosition(Point xiPosition)
		{
			// The default gives the standard cursor everywhere in Normal mode.
			return eCursorType.Standard;
		}

		/// <summary>
		/// Standard handling for a new bullet control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void StandardOnNewBullet(object sender, NewBulletEventArgs e, IProjectDataObjectBaseRO xiNewBulletParent)
		{
			// Split the text according to the cursor position.
			Hashtable lcSplitTextChange = new Hashtable();
			// Holds every property value of the bullet to create, keyed by Bullet PropertyInfo;
			// handlers for OnControlItemCreated build the bullet from it.
			ListDictionary lcListDictionary = new ListDictionary();
			BulletBoxControl lcBulletBox = (BulletBoxControl)sender;
			PropertyInfo lcTextProperty = typeof(Bullet).GetProperty("Text");

			// Stays -1 when a new bullet is created without a source bullet; it is only read in
			// the source bullet case below.
			int lcOldSortOrder = -1;
			// Replicate the bullet we came from if appropriate.
			if (e.BulletRequestingNew != null)
			{
				lcOldSortOrder = e.BulletRequestingNew.SortOrder;
				// Copies every public Bullet property of the source bullet except the excluded
				// names, so the new bullet inherits its formatting and other settings.
				foreach(PropertyInfo lcPropertyInfo in typeof(Bullet).GetProperties())
				{
					// Text, SortOrder, Parent and Type are added explicitly below;
					// ListDictionary.Add throws for a duplicate key, so they must stay excluded
					// here.
					if (lcPropertyInfo.Name != "Text" 
						&& lcPropertyInfo.Name != "SortOrder"
						&& lcPropertyInfo.Name != "OnObjectDestroyed"
						&& lcPropertyInfo.Name != "OnValueChanged"
						&& lcPropertyInfo.Name != "Guid"
						&& lcPropertyInfo.Name != "Id"
						&& lcPropertyInfo.Name != "BrilanixStatus"
						&& lcPropertyInfo.Name != "Parent"
						&& lcPropertyInfo.Name != "Type") // handle Type & Parent differently.
					{
						lcListDictionary.Add(lcPropertyInfo, lcPropertyInfo.GetValue(e.BulletRequestingNew, null));
					}
				}

				// Requires 0 <= CursorPosition <= text length, otherwise Substring throws; "Hello
				// world" with the cursor at 5 keeps "Hello" on the old bullet and moves " world"
				// to the new one.
				string lcFirstPart = e.CurrentBulletText.Substring(0, e.CursorPosition);
				string lcSecondPart = e.CurrentBulletText.Substring(e.CursorPosition, e.CurrentBulletText.Length - e.CursorPosition);

				// The first part becomes a change to the existing bullet, and the second part
				// becomes the new bullet's text.
				lcSplitTextChange.Add(lcTextProperty, lcFirstPart);
				lcListDictionary.Add(lcTextProperty, lcSecondPart);
				lcListDictionary.Add(typeof(Bullet).GetProperty("Parent"), e.BulletRequestingNew.Parent);
				lcListDictionary.Add(typeof(Bullet).GetProperty("Type"), e.BulletRequestingNew.Type);
				// The new bullet is placed directly after its source: source order 3 gives the new
				// bullet order 4.
				lcListDictionary.Add(typeof(Bullet).GetProperty("SortOrder"), e.BulletRequestingNew.SortOrder + 1);

				// The text change and the creation share one batch, so listeners see the split as
				// a single edit.
				FireOnBatchStart(this, new ControlBatchEventArgs());
				FireOnControlChanged(this, new ControlChangedEventArgs(e.BulletRequestingNew, lcSplitTextChange));
				FireOnControlItemCreated(this, new ControlItemCreatedEventArgs(typeof(Bullet), lcListDictionary));
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}
			else
			{
				// Otherwise create a new bullet, with default properties
				PropertyInfo lcType = typeof(Bullet).GetProperty("Type");
				PropertyInfo lcSortOrder = typeof(Bullet).GetProperty("SortOrder");
				PropertyInfo lcParent = typeof(Bullet).GetProperty("Parent");
				PropertyInfo lcFont = typeof(Bullet).GetProperty("Font");

				// Without a source bullet, the new one is ordered after all bullets in the current
				// project, with an empty text and the default bullet font.
				int lcNewSortOrder = TalraBex.DataModel.Interface.Instance.CurrentProject.Bullets.Count;

				lcListDictionary.Add(lcParent, xiNewBulletParent);
				lcListDictionary.Add(lcType, ((BulletBoxControl)sender).BulletType);
				lcListDictionary.Add(lcSortOrder, lcNewSortOrder);
				lcListDictionary.Add(lcTextProperty, "");
				// The new Font is created here and passed as a value to the creation listeners.
				lcListDictionary.Add(lcFont, new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize));

				FireOnBatchStart(this, new ControlBatchEventArgs());
				FireOnControlItemCreated(this, new ControlItemCreatedEventArgs(typeof(Bullet), lcListDictionary));
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}
            
			// Only after a split does the caret move, to column 0 of the new bullet at the old
			// sort order plus one.
			if (e.BulletRequestingNew != null)
			{
				lcBulletBox.Focus();
				lcBulletBox.SetCursorPosition(lcOldSortOrder + 1, 0, true);
			}

			// The selection state is republished once the new bullet exists.
			SetSelectionChanged();
		}

		/// <summary>
		/// Standard handling for a bullet's text changing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void StandardOnBulletTextChanged(object sender, BulletTextChangedEventArgs e)
		{
			// Text has changed, update the database.

			BulletBoxControl lcBulletBox = sender as BulletBoxControl;
			// The caret position is captured first and put back after the change event, because
			// the handlers may redraw the bullet box.
			int lcY = -1, lcX = -1;
			lcBulletBox.GetCursorPosition(out lcX, out lcY);

			Hashtable lcChange = new Hashtable();
			PropertyInfo lcTextProperty = typeof(Bullet).GetProperty("Text");

			lcChange.Add(lcTextProperty, e.CurrentBulletText);

			FireOnControlChanged(this, new ControlChangedEventArgs(e.Bullet, lcChange));
			// Restores the caret exactly where it was before the text change was sent.
			lcBulletBox.SetCursorPosition(lcX, lcY);
		}

		/// <summary>
		/// Standard handling for indent level change
		/// </summary>
		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void StandardOnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
		{
			// The new indent level arrives from the bullet box and is sent as a change to the
			// bullet's IndentLevel.
			Hashtable lcChange = new Hashtable();
			PropertyInfo lcIndentChange = typeof (Bullet).GetProperty("IndentLevel");

			BulletBoxControl lcBulletBox = xiSender as BulletBoxControl;
			bool lcHeaderOrFooter = false;
			// Boxes that allow indented bullets skip the prompt below; every other box, after the
			// change, asks the user whether to switch views.
			if (lcBulletBox != null && lcBulletBox.AllowIndentedBullets == true)
			{
				lcHeaderOrFooter = true;	
			}

			// The level is taken as given, without any range check here.
			lcChange.Add(lcIndentChange, xiArgs.IndentLevel);

			// The batch is raised with the bullet box as sender, while the change event uses this
			// control.
			FireOnBatchStart(xiSender, new ControlBatchEventArgs());
			FireOnControlChanged(this, new ControlChangedEventArgs(xiArgs.Bullet, lcChange));
			// A Yes answer requests the Template view through OnViewChangeRequested, still inside
			// the open batch.
			if (!lcHeaderOrFooter)
			{ 
				// Only Cross out & Title bullets can be indented by more than one per Row.
				if (lcBulletBox != null && MessageBox.Show(this, 
					StringCache.Instance["MessageBoxIndentedHeaderBulletsText"],
					StringCache.Instance["MessageBoxIndentedHeaderBulletsTitleText"], 
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					FireOnViewChangeRequested(this, new ViewChangeEventArgs(eViewType.Template, null));
				}
			}
			// The batch closes after any view change request, and the indent flags are then
			// recalculated from the updated selection.
			FireOnBatchEnd(xiSender, new ControlBatchEventArgs());
			SetIndentChanged();
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void StandardOnBulletMerge(object sender, MergeBulletEventArgs e)
		{
			// Two bullets are becoming one
			Hashtable lcChange = new Hashtable();
			// A merge is sent as a text change on the surviving bullet followed by the removal of
			// the other bullet, all in one batch.
			PropertyInfo lcPropertyInfo = typeof(Bullet).GetProperty("Text");

			// The bullets' order decides which side the appended text goes on: if BulletToAppend
			// sorts after BulletToDelete, TextToAppend comes first, otherwise it follows
			// CurrentBulletText.
			string lcMergedResult = e.BulletToAppend.SortOrder > e.BulletToDelete.SortOrder ? e.TextToAppend + e.CurrentBulletText : e.CurrentBulletText + e.TextToAppend;

			lcChange.Add(lcPropertyInfo, lcMergedResult);

			// The change event's sender is the surviving bullet, not the bullet box; the batch and
			// destroy events use the bullet box.
			FireOnBatchStart(sender, new ControlBatchEventArgs());
			FireOnControlChanged(e.BulletToAppend, new ControlChangedEventArgs(e.BulletToAppend, lcChange));
			FireOnControlDestroyed(sender, new ControlDestroyedEventArgs((DataObjectBase)e.BulletToDelete));
			FireOnBatchEnd(sender, new ControlBatchEventArgs());

			BulletBoxControl lcBulletBox = (BulletBoxControl)sender;
			// The caret goes to the surviving bullet at the length of CurrentBulletText.
			lcBulletBox.SetCursorPosition(e.BulletToAppend.SortOrder, e.CurrentBulletText.Length, true);
		}

		/// <summary>
		/// Standard handling for empty bullet
		/// </summary>
		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		protected void StandardOnDeleteEmptyBullet(object xiSender, BulletDeleteEventArgs xiArgs)
		{
			// Deleting an empty bullet is a single destroy event, wrapped in its own batch.
			FireOnBatchStart(xiSender, new ControlBatchEventArgs());
			FireOnControlDestroyed(xiSender, new ControlDestroyedEventArgs((DataObjectBase)xiArgs.Bullet));
			FireOnBatchEnd(xiSender, new ControlBatchEventArgs());
		}
	}
}
