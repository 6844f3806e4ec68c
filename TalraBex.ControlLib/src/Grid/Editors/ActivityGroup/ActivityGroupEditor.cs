/*
 * Edits and renders SubActivityGroup grid cells. A lazily created ActivityGroupComboEditor is
 * placed over the cell's edit area while editing. The edited value is held in mActivityGroupData,
 * a clone of the cell value whose own OnValueChanged handler is unhooked. Entering edit mode
 * repopulates the combo, sizes it to the element's EditArea, copies the grid font and the row
 * appearance, then shows it. On exit, a list selection from the combo is kept as it is; otherwise
 * the typed name is turned into a new ActivityGroup and SubActivityGroup through CommandManager.
 * CurrentEditText, Value and IsValid throw InvalidOperationException outside edit mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Commands;
using TalraBex.Controller;
using TalraBex.DataModel.Objects;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Language;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid.Editors.ActivityGroup
{
	public class ActivityGroupEditor : EmbeddableEditorBase
	{
		/// <summary>
		/// Working copy of the cell value. It is replaced on entering edit mode, on setting Value,
		/// when a combo item is selected, and on exit, when a new group may be created from typed
		/// text. GetDisplayValue and GetEditorValue both return from this field.
		/// </summary>
		private SubActivityGroup mActivityGroupData = null;

		public ActivityGroupEditor()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.ActivityGroupEditor()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.ActivityGroupEditor()");
		}

		public ActivityGroupEditor(EmbeddableEditorOwnerBase xiDefaultOwner) : base(xiDefaultOwner)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.ActivityGroupEditor()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.ActivityGroupEditor()");
		}

		#region Editor members

		public override bool CanFocus
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reports the combo's focus only while editing; outside edit mode it is false even if the
		/// combo still holds focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				if (!IsInEditMode)
				{
					return false;
				}
				else
				{
					return ActivityGroupComboEditor.Focused;
				}
			}
		}

		/// <summary>
		/// Returns false without writing the exit trace when not editing or when the combo cannot
		/// take focus. The combo is shown first if it is hidden, then asked for focus.
		/// </summary>
		public override bool Focus()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.Focus()");
			if (!IsInEditMode || !ActivityGroupComboEditor.CanFocus)
			{
				return false;
			}
			if (!ActivityGroupComboEditor.Visible)
			{
				ActivityGroupComboEditor.Show();
			}
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.Focus()");
			return ActivityGroupComboEditor.Focus();
		}

		#endregion

		/// <summary>
		/// Compares types exactly, so a subclass of SubActivityGroup is not accepted for editing.
		/// </summary>
		public override bool CanEditType(System.Type xiType)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.CanEditType()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.CanEditType()");
			return (xiType == typeof(SubActivityGroup));
		}


		/// <summary>
		/// Same exact-type rule as CanEditType applies to rendering.
		/// </summary>
		public override bool CanRenderType(System.Type xiType)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.CanRenderType()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.CanRenderType()");
			return (xiType == typeof(SubActivityGroup));
		}


		/// <summary>
		/// Reuse is tried in order: first the element currently being edited, then a previous
		/// element of exactly this element type under the same parent. Otherwise a new element is
		/// built. Each reused element is re-initialised with the new owner, context and flags.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(
			UIElement xiParentElement, 
			EmbeddableEditorOwnerBase xiOwner, object xiOwnerContext,
			bool xiIncludeEditElements, 
			bool xiReserveSpaceForEditElements,
			bool xiDrawOuterBorders, 
			bool xiIsToolTip, 
			EmbeddableUIElementBase xiPreviousElement
		)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.GetEmbeddableElement()");
			ActivityGroupEmbeddableUIElement embeddableElement = null;

			// GetType equality rather than "is", so only an exact ActivityGroupEmbeddableUIElement
			// qualifies for reuse by parent.
			if (xiPreviousElement != null && xiPreviousElement.GetType() == typeof(ActivityGroupEmbeddableUIElement))
			{
				embeddableElement = xiPreviousElement as ActivityGroupEmbeddableUIElement;
			}
			///
			/// In this situation, the element can be reused, because it is currently
			/// being edited, so just initialize the element with the new owner, context, etc.
			///
			if (xiPreviousElement != null && this.ElementBeingEdited == xiPreviousElement)
			{
				((EmbeddableUIElementBase)xiPreviousElement).Initialize(
					xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements,
					xiDrawOuterBorders, xiIsToolTip);
				Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit:  ActivityGroupEditor.GetEmbeddableElement()");
				return (EmbeddableUIElementBase)xiPreviousElement;
			}
			
			///
			/// In this situation, the element can be reused, because it is already
			/// the right type, and is currently a child of the right parent,
			/// so just initialize the element with the new owner, context, etc.
			///
			if (embeddableElement != null && embeddableElement.Parent == xiParentElement
				&& xiPreviousElement is ActivityGroupEmbeddableUIElement)
			{
				((EmbeddableUIElementBase)xiPreviousElement).Initialize(
					xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements,
					xiDrawOuterBorders, xiIsToolTip);
				Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit:  ActivityGroupEditor.GetEmbeddableElement()");
				return (EmbeddableUIElementBase)xiPreviousElement;
			}
			//
			// Create a new element
			//
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit:  ActivityGroupEditor.GetEmbeddableElement()");
			return new ActivityGroupEmbeddableUIElement(xiParentElement, xiOwner, this, xiOwnerContext,
				xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);
		}

		public override System.Type GetEmbeddableElementType()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.GetEmbeddableElementType()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.GetEmbeddableElementType()");
			return typeof(ActivityGroupEmbeddableUIElement);
		}

		/// <summary>
		/// InitializeFrom copies the base editor settings onto the new instance. The clone creates
		/// its own combo the first time its property is read.
		/// </summary>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.Clone()");
			ActivityGroupEditor editor = new ActivityGroupEditor(defaultOwner);

			editor.InitializeFrom(this);
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.Clone()");
			return editor;
		}

		/// <summary>
		/// Returns the combo's raw text rather than the held SubActivityGroup; IsValid tests its
		/// length.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				if (!this.IsInEditMode)
				{
					throw new InvalidOperationException("CurrentEditText called when ActivityGroupEditor not in edit mode");
				}
				return this.ActivityGroupComboEditor.Text;
			}
		}

		/// <summary>
		/// No key is ever claimed as an input key by this editor.
		/// </summary>
		public override bool IsInputKey(Keys keyData)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.IsInputKey()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.IsInputKey()");
			return false;
		}			
		/// <summary>
		/// Reading also requires IsValid, so a non-nullable cell with empty combo text throws
		/// instead of returning the working copy.
		/// </summary>
		public override object Value
		{
			get
			{
				if (!this.IsInEditMode)
				{
					throw new InvalidOperationException("get_Value called when ActivityGroupEditor not in edit mode");
				}
				if (!this.IsValid)
				{
					throw new InvalidOperationException("CurrentEditText called when ActivityGroupEditor is not valid");
				}
				return mActivityGroupData;
			}
			set
			{
				if (!this.IsInEditMode)
				{
					throw new InvalidOperationException("set_Value called when ActivityGroupEditor not in edit mode");
				}
				// A null value also fails this cast and is rejected with
				// InvalidParameterException.
				SubActivityGroup newSubActivityGroup = value as SubActivityGroup;
				if (newSubActivityGroup == null)
				{
					throw new InvalidParameterException(eExceptionSeverity.eSevere, "Tried to set the Value of ActivityGroupEditor to be a non-ActivityGroup");
				}

				// The combo list is refilled before its text is set. When the group has no
				// ActivityGroup, the text is left as it was.
				this.ActivityGroupComboEditor.PopulateComboBox();
                if (((SubActivityGroup)value).ActivityGroup != null)
				{
                    ActivityGroupComboEditor.Text = ((SubActivityGroup)value).ActivityGroup.Title;
				}
				
				// The stored value is a clone, so combo edits do not touch the caller's object.
				// The clone's own OnValueChanged is unhooked from its value-changed notifications.
				mActivityGroupData = (SubActivityGroup)newSubActivityGroup.Clone();
				mActivityGroupData.ValueChangedHandlerRemove(mActivityGroupData.OnValueChanged);
			}
		}

		public override bool IsValid
		{
			get
			{
				if (!this.IsInEditMode)
				{
					throw new InvalidOperationException("IsValid called when ActivityGroupEditor not in edit mode");
				}
				// The owner decides, per cell context, whether an empty group is allowed. For
				// example, a non-nullable cell with text "" is invalid, but text " " has length 1
				// and counts as valid.
				bool aGroupCanBeEmpty = this.ElementBeingEdited.Owner.IsNullable(this.ElementBeingEdited.OwnerContext);
				
				// No text
				if(!aGroupCanBeEmpty && CurrentEditText.Length == 0)
				{
					return false;
				}
				return true;
			}
		}

		#region Sizing

		/// <summary>
		/// Delegates to GetEditorSize, passing along the fields of the size request.
		/// </summary>
		protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
		{
			return GetEditorSize(sizeInfo.Owner, sizeInfo.OwnerContext, sizeInfo.ValueOnly,
				sizeInfo.Full, sizeInfo.IncludeBorders, sizeInfo.MaxTextWidth);
		}


		/// <summary>
		/// Measures the group title with the grid's font, capped at xiMaxTextWidth. It falls back
		/// to xiMaxTextWidth by 5 when the value is not a SubActivityGroup, has no ActivityGroup,
		/// the owner control is not an UltraGrid, or the font name is null or empty. For example, a
		/// cell with no group and a 120 limit gives 120x5.
		/// </summary>
		protected Size GetEditorSize(EmbeddableEditorOwnerBase xiOwner, object xiOwnerContext,
			bool xiValueOnly, bool xiFull, bool xiIncludeBorders, int xiMaxTextWidth)
		{

			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.GetSize()");
			SubActivityGroup subGroup = xiOwner.GetValue(xiOwnerContext) as SubActivityGroup;
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.GetSize()");
			if ( null != subGroup && null != subGroup.ActivityGroup)
			{
				UltraGrid grid = xiOwner.GetControl(xiOwnerContext) as UltraGrid;
				if (null != grid)
				{
					FontData fontData = grid.DisplayLayout.Appearance.FontData;
					if (null != fontData.Name && "" != fontData.Name)
					{
                        Font font = FontHelper.FontFromProperties(
							fontData.Name, fontData.SizeInPoints, fontData.Bold == DefaultableBoolean.True,
							fontData.Italic == DefaultableBoolean.True, fontData.Underline == DefaultableBoolean.True,
							fontData.Strikeout == DefaultableBoolean.True);
						return ApplicationStateManager.Instance.AppGraphics.MeasureString(subGroup.ActivityGroup.Title,
							font, xiMaxTextWidth).ToSize();
					}
				}
			}
			return new Size(xiMaxTextWidth, 5);
		}

		#endregion

		#region Handle Edit Mode

		protected override void OnBeforeEnterEditMode(ref bool cancel)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.OnBeforeEnterEditMode()");
			// ask the designer for permission to enter edit mode.
			base.OnBeforeEnterEditMode(ref cancel);

			// if it's cool, enter edit mode...
			if (!cancel && this.ElementBeingEdited != null)
			{
				// make a copy of the current value of data.
				SubActivityGroup currentValue = this.ElementBeingEdited.Owner.GetValue(
				this.ElementBeingEdited.OwnerContext) as SubActivityGroup;

				// refresh the combo box
				this.ActivityGroupComboEditor.PopulateComboBox();

				// When the cell holds no SubActivityGroup, mActivityGroupData keeps whatever it
				// held before.
				if (currentValue != null)
				{
					mActivityGroupData = currentValue.Clone() as SubActivityGroup;
					mActivityGroupData.ValueChangedHandlerRemove(mActivityGroupData.OnValueChanged);
				}

				// pull the UI element info from the parent			
				ActivityGroupEmbeddableUIElement parentElement =
					this.ElementBeingEdited as ActivityGroupEmbeddableUIElement;

				Rectangle rect = parentElement.EditArea;

				// Kept hidden while it is resized, re-fonted and re-styled; it is made visible
				// only after EnterEditMode at the end.
				ActivityGroupComboEditor.Visible = false;
				ActivityGroupComboEditor.Height = rect.Height;
				ActivityGroupComboEditor.Width = rect.Width;
				ActivityGroupComboEditor.Location = rect.Location;

				// font 
				object context = parentElement.GetContext(typeof(UltraGrid));
				if (null != context && context is UltraGrid)
				{
					FontData fontData = ((UltraGrid)context).DisplayLayout.Appearance.FontData;
                    ActivityGroupComboEditor.Font = FontHelper.FontFromProperties(
						fontData.Name, fontData.SizeInPoints, fontData.Bold == DefaultableBoolean.True,
						fontData.Italic == DefaultableBoolean.True, fontData.Underline == DefaultableBoolean.True,
						fontData.Strikeout == DefaultableBoolean.True);
				}
				// appearance
				object context2 = parentElement.GetContext(typeof(UltraGridRow));
				ActivityGroupComboEditor.Appearance = ((UltraGridRow)context2).Appearance;

				// The combo is never taller than the row. For example, an edit area 20 high in an
				// 18-high row gives a combo 18 high.
				if (((UltraGridRow)context2).Height < rect.Height)
				{
					ActivityGroupComboEditor.Height = ((UltraGridRow)context2).Height;
				}

				ActivityGroupComboEditor.EnterEditMode(this.ElementBeingEdited as ActivityGroupEmbeddableUIElement);
				ActivityGroupComboEditor.Visible = true;
			}
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.OnBeforeEnterEditMode()");
		}

		/// <summary>
		/// Decides the final value before the base exit runs. A SubActivityGroup chosen in the
		/// combo is used directly; non-empty typed text creates a new group; blank or null input
		/// restores the earlier value.
		/// </summary>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.OnBeforeExitEditMode()");
			if (this.IsInEditMode)
			{
				try
				{
					// Kept so the previous value can be restored when no new group is created.
					SubActivityGroup backupGroup = mActivityGroupData;
					mActivityGroupData = ActivityGroupComboEditor.Value as SubActivityGroup;
					if (null == mActivityGroupData)
					{
						if (null != ActivityGroupComboEditor.Value)
						{
                            string activityGroupName = ActivityGroupComboEditor.Value.ToString();
							// Whitespace-only text creates nothing and restores the value held
							// before.
							if ( activityGroupName.Trim().Length > 0)
							{
								ListDictionary parameters = new ListDictionary();

                                // Two commands are built: one creates the ActivityGroup, and the
                                // sub-group command receives that command object as its
                                // ActivityGroup parameter, together with the typed title.
                                CreateCommand createActivityGroup = new CreateCommand(typeof(DataModel.Objects.ActivityGroup));
								
                                parameters.Add(typeof(SubActivityGroup).GetProperty("ActivityGroup"), createActivityGroup);
								parameters.Add(typeof(SubActivityGroup).GetProperty("Title"), activityGroupName);

								// The sub-group creation is flagged DoNotSaveInUndoList; the
								// ActivityGroup command uses its default undo behaviour.
								CreateCommand createSubActivityGroup = new CreateCommand(
									typeof(SubActivityGroup), parameters, eUndoBehaviour.DoNotSaveInUndoList);
								
								// Executed before the sub-group command, which refers to it
								// through its parameters.
								CommandManager.Instance.ExecuteCommand(createActivityGroup); // Create DataObject

								CommandManager.Instance.ExecuteCommand(createSubActivityGroup);
								mActivityGroupData = (SubActivityGroup)createSubActivityGroup.CreatedObject;

								// this also needed to inform the grid of the new stuff
								InternalRaiseValueChanged();
							}
							else
							{
								mActivityGroupData = backupGroup;
							}
						}
						else
						{
							// A null combo value shows the blank-name message and restores the
							// previous group.
							MessageBox.Show(StringCache.Instance["MessageBoxNoBlankAGNamesText"],
								StringCache.Instance["MessageBoxNoBlankAGNamesTitle"]);
							mActivityGroupData = backupGroup;
						}
					}
					base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
				}
				catch {}
				finally
				{
					// Runs even if an exception was raised above: the combo leaves edit mode
					// unless the exit was cancelled.
					if (!cancel)
					{
						ActivityGroupComboEditor.ExitEditMode();
					}
				}
			}
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.OnBeforeExitEditMode()");
		}

		#endregion


		/// <summary>
		/// Shows the working copy's title, not the combo text.
		/// </summary>
		protected override string GetDisplayValue()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.GetDisplayValue()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.GetDisplayValue()");
			return mActivityGroupData.Title;
		}

		protected override object GetEditorValue()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ActivityGroupEditor.GetEditorValue()");
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit : ActivityGroupEditor.GetEditorValue()");
			return mActivityGroupData;
		}


		#region ACTIVITY GROUP COMBO EDITOR

		/// <summary>
		/// Combo used while editing, created on first access; ActivityGroupEditor instances do not
		/// share it.
		/// </summary>
		private ActivityGroupComboEditor mActivityGroupEditor = null;

		internal ActivityGroupComboEditor ActivityGroupComboEditor
		{
			get
			{
				if (null == mActivityGroupEditor)
				{
					mActivityGroupEditor = new ActivityGroupComboEditor();
                    // Subscribed once, at creation, because the field is only null on first
                    // access.
                    mActivityGroupEditor.ValueChanged += new EventHandler(mActivityGroupEditor_ValueChanged);
				}
				return mActivityGroupEditor;
			}
		}

		private static readonly Size IDEAL_SIZE = new Size(100, 13);

		/// <summary>
		/// Reacts only when a list item is selected; typed text does not change the value here and
		/// is handled when edit mode exits.
		/// </summary>
		private void mActivityGroupEditor_ValueChanged(object sender, EventArgs e)
		{
            if (mActivityGroupEditor.SelectedItem != null)
            {
                mActivityGroupData = mActivityGroupEditor.Value as SubActivityGroup;

                this.InternalRaiseValueChanged();
            }
		}


		#endregion


		#region ACTIVITY GROUP RENDERER

		/// <summary>
		/// A separate combo instance, with no ValueChanged handler attached.
		/// </summary>
		private ActivityGroupComboEditor mActivityGroupRenderer = null;

		internal ActivityGroupComboEditor ActivityGroupRenderer
		{
			get
			{
				if (null == mActivityGroupRenderer)
				{
					mActivityGroupRenderer = new ActivityGroupComboEditor();
				}
				return mActivityGroupRenderer;
			}
		}

		#endregion


		#region Raise events

		/// <summary>
		/// These wrappers let internal callers reach the base class's protected Raise methods.
		/// </summary>
		internal void InternalRaiseValueChanged()
		{
			this.RaiseValueChangedEvent();
		}

		internal void InternalRaiseKeyDown(KeyEventArgs e)
		{
			this.RaiseKeyDownEvent(e);
		}

		internal void InternalRaiseKeyPress(KeyPressEventArgs e)
		{
			this.RaiseKeyPressEvent(e);
		}

		internal void InternalRaiseKeyUp(KeyEventArgs e)
		{
			this.RaiseKeyUpEvent(e);
		}

		#endregion
	}
}
