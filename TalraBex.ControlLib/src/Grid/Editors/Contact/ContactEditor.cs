/// <summary>
/// Contact Editor for UltraGrid
/// </summary>
#region Using Statements

using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinSpellChecker;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Controller;
using TalraBex.Utils.Trace;

#endregion


namespace TalraBex.ControlLib.Grid.Editors.Contact
{
	/// <summary>
	/// Editor for the ultra grid.
	/// </summary>
	public class ContactEditor : EmbeddableEditorBase
	{
		// This is the size that the combo would like to be if it could ... 
		private static readonly Size IDEAL_SIZE = new Size(100, 13);

		// We have a combo box editor
		private ContactComboEditor mContactEditor;

		/// <summary>
		/// creates a <see cref="ContactEditor">ContactEditor</see> without an owner
		/// </summary>
		public ContactEditor()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.ContactEditor()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.ContactEditor()");
		}

		/// <summary>
		/// creates a ContactEditor with given owner
		/// </summary>
		/// <param name="xiDefaultOwner">Owner of the editor</param>
		public ContactEditor(EmbeddableEditorOwnerBase xiDefaultOwner)
			:
			base(xiDefaultOwner)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.ContactEditor()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.ContactEditor()");
		}

		/// <summary>
		/// Indicates if the editor should be added to the tab stops
		/// </summary>
		/// <returns>True - The editor can get the focus</returns>
		public override bool CanFocus
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true if the editor currently has focus
		/// </summary>
		public override bool Focused
		{
			get
			{
				// Check we are in edit mode
				if (!IsInEditMode)
				{
					return false;
				}

				return ContactComboEditor.Focused;
			}
		}


		/// <summary>
		/// Attempts to give the editor focus
		/// </summary>
		/// <returns>True - editor successfully got focus</returns>
		public override bool Focus()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.Focus()");

			// Check we are in edit mode and the editor can get focus
			if ((!IsInEditMode) || (ContactComboEditor.CanFocus == false))
			{
				return false;
			}

			// Check editor is visible
			if (ContactComboEditor.Visible == false)
			{
				// Make editor visible
				ContactComboEditor.Show();
			}

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.Focus()");

			// Give editor focus
			return (ContactComboEditor.Focus());
		}


		/// <summary>
		/// CanEditType method
		/// </summary>
		/// <param name="xiType">Type of object being edited.</param>
		/// <returns>True if editable.</returns>
		public override bool CanEditType(System.Type xiType)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.CanEditType()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.CanEditType()");
			return xiType == typeof(TalraBex.DataModel.Objects.Contact);
		}


		/// <summary>
		/// CanRenderType method
		/// </summary>
		/// <param name="xiType">Type of object being rendered.</param>
		/// <returns>True if editable.</returns>
		public override bool CanRenderType(System.Type xiType)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.CanRenderType()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.CanRenderType()");
			return xiType == typeof(TalraBex.DataModel.Objects.Contact);
		}


		/// <summary>
		/// Get the embeddable element.
		/// </summary>
		/// <param name="xiParentElement">Parent element.</param>
		/// <param name="xiOwner">The owner of the embeddable element being prepared.</param>
		/// <param name="xiOwnerContext">The owner-specific context of the embeddable element being prepared.</param>
		/// <param name="xiIncludeEditElements">Indicates whether the embeddable element should include any buttons necessary for editing.</param>
		/// <param name="xiReserveSpaceForEditElements">Indicates whether the embeddable element should reserve space for edit elements.</param>
		/// <param name="xiDrawOuterBorders">Indicates whether the embeddable element should draw its outer borders.</param>
		/// <param name="xiIsToolTip">Indicates whether the element is being generated for a ToolTip display.</param>
		/// <param name="xiPreviousElement">Existing element that can be reused by the editor for the new element it returns from this method.</param>
		/// <returns>Embeddable element.</returns>
		public override EmbeddableUIElementBase GetEmbeddableElement
		(
			UIElement xiParentElement,
			EmbeddableEditorOwnerBase xiOwner,
			object xiOwnerContext,
			bool xiIncludeEditElements,
			bool xiReserveSpaceForEditElements,
			bool xiDrawOuterBorders,
			bool xiIsToolTip,
			EmbeddableUIElementBase xiPreviousElement
		)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.GetEmbeddableElement()");

			ContactEmbeddableUIElement element = null;

			if
			(
				xiPreviousElement != null &&
				xiPreviousElement.GetType() == typeof(ContactEmbeddableUIElement)
			)
			{
				element = xiPreviousElement as ContactEmbeddableUIElement;
			}

			// special case: if the editor is currently being edited, and the previous element is the element being edited, then reuse it
			if
			(
				xiPreviousElement != null &&
				ElementBeingEdited == xiPreviousElement
			)
			{
				xiPreviousElement.Initialize(xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);

				Trace.Write(eTraceLevel.INFORMATION, "Exit:  ContactEditor.GetEmbeddableElement()");
				return xiPreviousElement;
			}

			// reuse previous element if it is the right type and was created by this editor
			if
			(
				element != null &&
				element.Parent == xiParentElement &&
				xiPreviousElement is ContactEmbeddableUIElement
			)
			{
				xiPreviousElement.Initialize(xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);

				Trace.Write(eTraceLevel.INFORMATION, "Exit:  ContactEditor.GetEmbeddableElement()");
				return xiPreviousElement;
			}

			Trace.Write(eTraceLevel.INFORMATION, "Exit:  ContactEditor.GetEmbeddableElement()");
			return new ContactEmbeddableUIElement(xiParentElement, xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);

		}


		/// <summary>
		/// Get the embeddable element type.
		/// </summary>
		/// <returns>Type of the embeddable element.</returns>
		public override System.Type GetEmbeddableElementType()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.GetEmbeddableElementType()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.GetEmbeddableElementType()");
			return typeof(ContactEmbeddableUIElement);
		}


		/// <summary>
		/// Creates a copy of the editor with the given owner.
		/// </summary>
		/// <returns>Cloned editor.</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.Clone()");

			ContactEditor result = new ContactEditor(defaultOwner);

			result.InitializeFrom(this);

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.Clone()");

			return result;
		}


		/// <summary>
		/// Returns the text that is supposed to be edited currently. This should be 
		/// the same as the Text property during OnBeforeEnterEditMode and OnBeforeExitEditMode
		/// but the editor may return a slightly different display text for the Text property
		/// so the CurrentEditText is provided to return the actual text being edited
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				if (IsInEditMode == false)
				{
					throw new InvalidOperationException("CurrentEditText called when ContactEditor not in edit mode");
				}
				return ContactComboEditor.Text;
			}
		}


		/// <summary>
		/// Indicates whether the editor should consider the specified keyboard input to be for the editor rather than for the owner of the editor.
		/// </summary>
		/// <param name="keyData">The key data.</param>
		/// <returns>True if the specified data is considered by the editor to be input data rather than for the control/form.</returns>
		public override bool IsInputKey(Keys keyData)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.IsInputKey()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.IsInputKey()");
			// DO NOT want to use Tab for anything else and DO want to commit on Enter rather than add CR to text
			return false;
		}


		/// <summary>
		/// Gets/sets the editor's value.
		/// </summary>
		public override object Value
		{
			get
			{
				if (IsInEditMode == false)
				{
					throw new InvalidOperationException("get_Value called when ContactEditor not in edit mode");
				}
				// Validity is checked before returning, so a non-nullable column with empty text
				// throws rather than yielding a value.
				if (IsValid == false)
				{
					throw new InvalidOperationException("CurrentEditText called when ContactEditor is not valid");
				}
				return mContactData;
			}
			set
			{
				if (IsInEditMode == false)
				{
					throw new InvalidOperationException("set_Value called when ContactEditor not in edit mode");
				}

				TalraBex.DataModel.Objects.Contact valueObject = value as TalraBex.DataModel.Objects.Contact;
				// Only a Contact is accepted; null or any other type throws before the combo is
				// touched.
				if (valueObject == null)
				{
					throw new InvalidParameterException(eExceptionSeverity.ERROR, "Tried to set the Value of ContactEditor to be a non-Contact");
				}
				// The list is refilled before the text is set so the name can match an entry in
				// the fresh list.
				ContactComboEditor.PopulateComboBox();
				ContactComboEditor.Text = ((TalraBex.DataModel.Objects.Contact)value).Name;
				// The editor keeps its own clone, so edits never reach the owner's object until
				// the value is committed.
				mContactData = (TalraBex.DataModel.Objects.Contact)valueObject.Clone();
				// The clone stops listening to its own changes, so edits to it raise no change
				// notifications.
				mContactData.ValueChangedHandlerRemove(mContactData.OnValueChanged);
			}
		}

		/// <summary>
		/// Indicates whether the editor currently has valid content.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				if (IsInEditMode == false)
				{
					throw new InvalidOperationException("IsValid called when ContactEditor not in edit mode");
				}

				// Get details of column being edited
				bool nullAllowed = ElementBeingEdited.Owner.IsNullable(ElementBeingEdited.OwnerContext);

				// Is a NULL value allowed ?
				if (nullAllowed == false)
				{
					// Has a value been entered ?
					if (CurrentEditText.Length == 0)
					{
						return false;
					}
				}
				// Contact is valid
				return true;
			}

		}


		/// <summary>
		/// Gets the width of the longest value.
		/// </summary>
		/// <param name="sizeInfo">Structure containing information about the owner</param>
		/// <returns>The width needed to display the longest value.</returns>
		protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
		{
			// All sizing goes through GetEditorSize so the grid and direct callers measure the
			// same way.
			return this.GetEditorSize(sizeInfo.Owner, sizeInfo.OwnerContext, sizeInfo.ValueOnly, sizeInfo.Full, sizeInfo.IncludeBorders, sizeInfo.MaxTextWidth);
		}


		/// <summary>
		/// Gets the width of longest value.
		/// </summary>
		/// <param name="xiOwner">The owner of the element being prepared.</param>
		/// <param name="xiOwnerContext">The owner-specific context of the element being prepared.</param>
		/// <param name="xiValueOnly">True if just the value is to be displayed.</param>
		/// <param name="xiFull">True if value is to be accurately measured.</param>
		/// <param name="xiIncludeBorders">True if borders are to be included.</param>
		/// <param name="xiMaxTextWidth">Max width for value text field.</param>
		/// <returns></returns>
		protected Size GetEditorSize
		(
			EmbeddableEditorOwnerBase xiOwner,
			object xiOwnerContext,
			bool xiValueOnly,
			bool xiFull,
			bool xiIncludeBorders,
			int xiMaxTextWidth
		)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.GetSize()");

			// Get the Contact being rendered
			TalraBex.DataModel.Objects.Contact contactToRender = xiOwner.GetValue(xiOwnerContext) as TalraBex.DataModel.Objects.Contact;

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.GetSize()");

			if (contactToRender != null)
			{
				// Is the contact being rendered within an UltraGrid?
				UltraGrid grid = xiOwner.GetControl(xiOwnerContext) as UltraGrid;
				if (grid != null)
				{
					FontData gridFont = grid.DisplayLayout.Appearance.FontData;
					// A grid font with no name is skipped, since a font cannot be built from it.
					if (gridFont.Name != null && gridFont.Name != "")
					{
						// The font is disposed right after measuring; only the measured size is
						// kept.
						using (Font fontToRenderText = TalraBex.Common.FontHelper.FontFromProperties(
								   gridFont.Name, gridFont.SizeInPoints, gridFont.Bold == DefaultableBoolean.True, gridFont.Italic == DefaultableBoolean.True, gridFont.Underline == DefaultableBoolean.True, gridFont.Strikeout == DefaultableBoolean.True))
						{
							// Text wraps at xiMaxTextWidth, so a long name grows in height rather
							// than width.
							return ApplicationStateManager.Instance.AppGraphics.MeasureString(contactToRender.Name, fontToRenderText, xiMaxTextWidth).ToSize();
						}
					}
				}
			}

			// Otherwise return the maximum text width with a minimal height
			return new Size(xiMaxTextWidth, 5);
		}


		/// <summary>
		/// Invoked when the editor is about to be put into edit mode.
		/// </summary>
		/// <param name="cancel">A boolean value set by reference. If this value is set to true, the editor will not enter edit mode. By default this value is false.</param>
		protected override void OnBeforeEnterEditMode(ref bool cancel)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.OnBeforeEnterEditMode()");

			// The base call runs first so its cancel decision is honoured before any setup work.
			base.OnBeforeEnterEditMode(ref cancel);

			if (cancel == false && ElementBeingEdited != null)
			{
				// Get the content
				TalraBex.DataModel.Objects.Contact contact = ElementBeingEdited.Owner.GetValue(ElementBeingEdited.OwnerContext) as TalraBex.DataModel.Objects.Contact;

				// The list is refilled on every entry so contacts added since the last edit
				// appear.
				ContactComboEditor.PopulateComboBox();
				if (contact != null)
				{
					// We don't want to edit the underlying Contact
					mContactData = (contact.Clone() as TalraBex.DataModel.Objects.Contact);
					mContactData.ValueChangedHandlerRemove(mContactData.OnValueChanged);
				}

				// Initialise size / position 
				ContactEmbeddableUIElement elementBeingEdited = ElementBeingEdited as ContactEmbeddableUIElement;
				// This cast assumes the element is a ContactEmbeddableUIElement; any other element
				// type would fail here.
				Rectangle bounds = elementBeingEdited.EditArea;
				// The combo stays hidden while it is resized and moved, so it never shows at a
				// stale position.
				ContactComboEditor.Visible = false;
				ContactComboEditor.Height = bounds.Height;
				ContactComboEditor.Width = bounds.Width;
				ContactComboEditor.Location = bounds.Location;

				// Initialise editor
				object grid = elementBeingEdited.GetContext(typeof(UltraGrid));
				// The grid's font is applied only when the element sits inside an UltraGrid.
				if (grid != null && grid is UltraGrid)
				{
					FontData gridFont = ((UltraGrid)grid).DisplayLayout.Appearance.FontData;
					ContactComboEditor.Font = TalraBex.Common.FontHelper.FontFromProperties(gridFont.Name, gridFont.SizeInPoints, gridFont.Bold == DefaultableBoolean.True, gridFont.Italic == DefaultableBoolean.True, gridFont.Underline == DefaultableBoolean.True, gridFont.Strikeout == DefaultableBoolean.True);
				}

				object rowObject = elementBeingEdited.GetContext(typeof(UltraGridRow));
				// The combo takes the row's appearance so it blends with the row it covers.
				ContactComboEditor.Appearance = ((UltraGridRow)rowObject).Appearance;

				// The combo is capped to the row height so it never draws past a short row.
				if (((UltraGridRow)rowObject).Height < bounds.Height)
				{
					ContactComboEditor.Height = ((UltraGridRow)rowObject).Height;
				}

				// Enter edit mode in 'sub-editor'
				ContactComboEditor.EnterEditMode(ElementBeingEdited as ContactEmbeddableUIElement);
				ContactComboEditor.Visible = true;
			}

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.OnBeforeEnterEditMode()");
		}


		/// <summary>
		/// Invoked when the editor is about to exit edit mode.
		/// </summary>
		/// <param name="cancel">A boolean value set by reference. If this value is set to true, the editor will stay in edit mode. By default this value is false.</param>
		/// <param name="forceExit">Indicates whether to exit, despite IsValid being false.</param>
		/// <param name="applyChanges">A boolean indicating whether the editor should apply the changes it made to the underlying data. If IsValid is false and forceExit is false, this value shouldn't matter.</param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.OnBeforeExitEditMode()");

			if (IsInEditMode == true)
			{
				try
				{
					// Store off the original object
					TalraBex.DataModel.Objects.Contact originalContact = mContactData;

					// Convert edit text to Contact object
					mContactData = ContactComboEditor.Value as TalraBex.DataModel.Objects.Contact;

					if (mContactData == null)
					{
						// Was it populated without the Value being populated?
						if (ContactComboEditor.Value != null)
						{
							// Typed text that matches no list entry becomes the name of a new
							// Contact.
							string text = ContactComboEditor.Value.ToString();

							// If it does not already exist then it will need to be a created, this is temperary, as once a contact is saved all contacts are reloaded
							// into the contact controller
							mContactData = (TalraBex.DataModel.Objects.Contact) Interface.Instance.CreateObjectFromType(typeof(TalraBex.DataModel.Objects.Contact), Guid.NewGuid());

							mContactData.Name = text;
							// Raise the Value changed event
							InternalRaiseValueChanged();
						}
						else
						{
							// An empty combo keeps the original contact instead of clearing the
							// cell.
							mContactData = originalContact;
						}
					}
					// Raise BeforeExitEditMode event
					base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
				}
				catch
				{
				}

				// Exit edit mode?
				if (cancel == false)
				{
					ContactComboEditor.ExitEditMode();
				}
			}

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.OnBeforeExitEditMode()");
		}


		/// <summary>
		/// Invoked by the element when it is time to determine the actual text to display.
		/// </summary>
		/// <returns>A string containing the display text.</returns>
		protected override string GetDisplayValue()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.GetDisplayValue()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.GetDisplayValue()");
			// This assumes mContactData is set; before any value arrives it is null.
			return mContactData.Name;
		}


		/// <summary>
		/// Returns the object that represents the editor's value.
		/// </summary>
		/// <returns>Value</returns>
		protected override object GetEditorValue()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactEditor.GetEditorValue()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactEditor.GetEditorValue()");
			return mContactData;
		}


		/// <summary>
		/// Accessor for the to allow access to the 
		/// control for the duration of the editor's existence.
		/// </summary>
		internal ContactComboEditor ContactComboEditor
		{
			get
			{
				// The combo is built on first use and reused, so its ValueChanged handler is
				// attached only once.
				if (mContactEditor == null)
				{
					mContactEditor = new ContactComboEditor();
					mContactEditor.ValueChanged += new EventHandler(mContactEditor_ValueChanged);
				}
				return mContactEditor;
			}
		}
		private ContactComboEditor mContactRenderer;
		internal ContactComboEditor ContactRenderer
		{
			get
			{
				if (mContactRenderer == null)
				{
					// The renderer is a separate combo with no change handler, so drawing never
					// fires value events.
					mContactRenderer = new ContactComboEditor();
				}
				return mContactRenderer;
			}
		}


		private TalraBex.DataModel.Objects.Contact mContactData;
		internal void InternalRaiseValueChanged()
		{
			RaiseValueChangedEvent();
		}

		internal void InternalRaiseKeyDown(KeyEventArgs e)
		{
			RaiseKeyDownEvent(e);
		}

		internal void InternalRaiseKeyPress(KeyPressEventArgs e)
		{
			RaiseKeyPressEvent(e);
		}

		internal void InternalRaiseKeyUp(KeyEventArgs e)
		{
			RaiseKeyUpEvent(e);
		}

		//The value has changed on the combo editor, so take the selected contact as the edited value
		private void mContactEditor_ValueChanged(object sender, EventArgs e)
		{
			// Change events with no selection are ignored, so typed text is resolved only when
			// edit mode ends.
			if (mContactEditor.SelectedItem != null)
			{
				// A list pick replaces the working copy with the listed contact itself, not a
				// clone.
				mContactData = mContactEditor.Value as TalraBex.DataModel.Objects.Contact;
				InternalRaiseValueChanged();
			}
		}
	}
}
