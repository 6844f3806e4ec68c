using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using static TalraBex.DataModel.Interface;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using System.Collections;
using Infragistics.Win.UltraWinEditors;
using TalraBex.Utils;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using TalraBex.Controller;
using TalraBex.Common.Exceptions;


namespace TalraBex.ControlLib.Grid.Editors.Contact
{
	using Contact = TalraBex.DataModel.Objects.Contact;

	/// <summary>
	/// A ComboBox editor suited to allowing users to select / edit data of Contact type.
	/// </summary>
	/// <remarks>
	/// This ComboBox is designed to come up only when in EditMode. On starting EditMode, the combobox is expected
	/// to be overlaid on top of the Grid Cell for which the combobox has to appear.
	/// </remarks>
	public class ContactComboEditor : UltraComboEditor, ITalraBexColumnEditor
	{
		#region Private members
		/// <summary>
		/// The contact object to be shown when the cell is empty (allow the user to start typing)
		/// </summary>
		protected Contact mTypeContact;

		/// <summary>
		/// The contact object used as the 'replace' tag
		/// </summary>
		protected Contact mReplaceContact;

		/// <summary>
		/// The contact UI element currently being edited
		/// </summary>
		private ContactEmbeddableUIElement mContactUIElement;

        /// <summary>
        /// Flag to monitor the first time EnterEditMode() is called
        /// </summary>
        /// <remarks>Without it the combobox requires 2 clicks before it can be typed into</remarks>
        protected bool mFirstTimeFlag;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public ContactComboEditor() : base()
		{
            // Set before anything else so that only the first switch into typing mode runs the
            // TextBox focus workaround in OnAfterCloseUp.
            mFirstTimeFlag = true;
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.ContactComboEditor()");

			// The replace and type-here entries are built once per editor under fresh Guids, so
			// they can never equal a project contact, and OnAfterCloseUp finds the replace entry
			// by reference.
			mReplaceContact = new Contact(Guid.NewGuid());
			// The change handler is detached before Type and Name are set, so these display-only
			// placeholders don't raise value-change notifications.
			mReplaceContact.ValueChangedHandlerRemove(mReplaceContact.OnValueChanged);
			mReplaceContact.Type = eContactType.Self;
			mReplaceContact.Name = StringCache.Instance["ClickToReplaceTag"];
			
			mTypeContact = new Contact(Guid.NewGuid());
			mTypeContact.ValueChangedHandlerRemove(mTypeContact.OnValueChanged);
			mTypeContact.Type = eContactType.Self;
			mTypeContact.Name = StringCache.Instance["TypeHereTag"];

			// DropDownList is the selection mode; OnAfterCloseUp switches to DropDown for typing,
			// and the Leave handler switches back.
			this.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.AutoSize  = false;
		
			// Filled at construction, so if no project is open the list starts empty, with no
			// replace entry either.
			PopulateComboBox();

			this.Leave += new EventHandler(ContactComboEditor_Leave);
			// The drop-down list width is set to -1 after the items are loaded.
			this.DropDownListWidth = -1;

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.ContactComboEditor()");
		}
		#endregion

		#region Operations
		/// <summary>
		/// Set the colour scheme for greyscaling
		/// </summary>
		public void SetGreyscales()
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.SetGreyscales()");

			// This no longer needs to be implemented as it is not the editor's job to greyscale itself - UIElement does that

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.SetGreyscales()");
		}


		/// <summary>
		/// Set the colour scheme for colour
		/// </summary>
		public void SetColours()
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.SetColours()");

			// This no longer needs to be implemented as it is not the editor's job to greyscale itself - UIElement does that

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.SetColours()");
		}

        /// <summary>
        /// Event called after the editor's drop-down element has been closed.
        /// </summary>
        /// <remarks>This method needs to override the base implementation
        /// in order to coerce the combobox from a contact selection mode into
        /// a text input mode. This works fine for slower users, but was not
        /// fast enough for experienced users.</remarks>
        /// <param name="args"></param>
        protected override void OnAfterCloseUp(EventArgs args)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.OnAfterCloseUp()");

        // Coerce the combobox from a contact selection mode into a text input mode
            base.OnAfterCloseUp(args);
            // Typing mode is entered only when the replace entry was picked while still in
            // selection mode; any other pick, or a close-up with nothing selected, leaves the
            // combo as it is.
            if (this.SelectedItem != null &&
                this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList &&
                this.SelectedItem.DataValue == mReplaceContact)
            {
                this.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
                // The type-here entry is appended and then selected through its index, Count - 1,
                // since it is the last item.
                this.Items.Add(mTypeContact);
                this.SelectedItem = this.Items[this.Items.Count-1];
                this.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
                this.AllowDrop = false;

                // Briefly add and focus a TextBox so that the combobox accepts typing straight away.
                if (mFirstTimeFlag == true)
                {
                    // The TextBox exists only for the focus bounce: it is added, focused, focus is
                    // taken back, and then it is removed and disposed by the using block.
                    using (TextBox txtBox = new TextBox())
                    {
                        this.Controls.Add(txtBox);
                        txtBox.Focus();
                        this.Focus();
                        this.Controls.Remove(txtBox);
                    }
                    mFirstTimeFlag = false;
                }

            }

            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.OnAfterCloseUp()");
        }
		#endregion

		#region Event definitions
		/// <summary>
		/// This event is raised when the paste cell needs to be moved to the next cell.
		/// </summary>		
		public event EventHandler OnMoveToNextCell;

		/// <summary>
		/// This event is raised when the paste cell needs to be moved to the previous cell.
		/// </summary>
		public event EventHandler OnMoveToPreviousCell;
		#endregion

		#region ITalraBexEditor Members
		/// <summary>
		/// Refreses the appearance of the editor depending upon the grid element's appearance
		/// </summary>
		/// <param name="xiAppearance">The grid element's appearance</param>
		/// <param name="xiForceRefresh">Does this call to refresh need to force a redraw of the form</param>
		public void RefreshAppearance(AppearanceBase xiAppearance, bool xiForceRefresh)
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.RefreshAppearance()");
			
			// The font is copied onto the editor's own appearance, and after the reload onto the
			// drop-down list appearance, so that both match the grid cell.
			AppearanceBase lAppearance = this.Appearance;
			GridEditorHelper.CopyAppearanceFontData(ref lAppearance,xiAppearance);
			// Reloading here clears every item, including a type-here entry added by
			// OnAfterCloseUp, and picks up any changes to the project's contacts.
			PopulateComboBox();
			
			lAppearance = this.ValueList.Appearance;
			GridEditorHelper.CopyAppearanceFontData(ref  lAppearance,xiAppearance);

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.RefreshAppearance()");
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Populates the combo box with list of contacts
		/// </summary>
		public void PopulateComboBox()
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.PopulateComboBox()");

            // The list is emptied before the project check, so with no current project the combo
            // ends up with no items at all.
            Items.Clear();

			if(Interface.Instance.CurrentProject != null)
            {
                // Contacts are ordered by the Name property of IContactRO before being listed.
                GenericPropertyComparer lSortComparer = new GenericPropertyComparer(typeof(IContactRO), new System.Reflection.PropertyInfo[] { typeof(IContactRO).GetProperty("Name") }, true, true);
                IContactCollectionRO contacts = Interface.Instance.CurrentProject.Contacts.Sort(new TalraBexCollectionComparer(eRelationship.Ignorable, lSortComparer));

                foreach(IContactRO lContact in contacts)
                    {
                        // Null entries in the contact collection are skipped, not shown as blank
                        // rows.
                        if (lContact != null)
						    Items.Add(lContact, lContact.Name);
					}
			Items.Add(mReplaceContact);
            }

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.PopulateComboBox()");
		}

		/// <summary>
		/// Enters the edit mode for the combo box
		/// </summary>
		/// <param name="xiContactUIElement">The contact UI element for the control</param>
		/// <returns>Whether the combo box succesfully got focus</returns>
		public virtual bool EnterEditMode(ContactEmbeddableUIElement xiContactUIElement)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.EnterEditMode()");
            
			// A non-null element is required because its Owner and OwnerContext give both the host
			// control and the cell value.
			if(xiContactUIElement == null)
				throw new ArgumentNullException("xiContactUIElement");

			this.mContactUIElement = xiContactUIElement;

			if(!this.Visible)
				this.Visible = true;

			// The editor is reparented into the owner's control so it can sit over the cell; if no
			// control is returned it stays where it is.
			Control lControl = this.mContactUIElement.Owner.GetControl(this.mContactUIElement.OwnerContext);
			if(lControl != null)
			{
				lControl.Controls.Add(this);
			}	

			// A Contact cell value shows its Name; any other non-null value, such as plain text,
			// shows its string form.
			object lRawValue = this.mContactUIElement.Owner.GetValue(this.mContactUIElement.OwnerContext);
			if(lRawValue != null)
				this.Text = (lRawValue is Contact) ? ((Contact)lRawValue).Name : lRawValue.ToString();

            Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactComboEditor.EnterEditMode()");
			// The return value is whether Focus succeeded, so the caller can tell if the editor
			// actually took input focus.
			return this.Focus();
		}

        /// <summary>
		/// Method called when exiting from the edit mode of the combo box
		/// </summary>
		public virtual void ExitEditMode()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.ExitEditMode()");
			
			// The text is cleared first so the next edit of a different cell doesn't show the
			// previous value.
			this.Text = String.Empty;
			
			if(mContactUIElement != null)
			{
				Control lControl = this.mContactUIElement.Owner.GetControl(this.mContactUIElement.OwnerContext);
				// Focus goes back to the host control only if the editor still holds it, so focus
				// that has already moved elsewhere is left alone.
				if(lControl != null && this.ContainsFocus)
				{
					lControl.Focus();
				}
			}
			this.Visible = false;
			// The element is dropped last, after the code above has used it, so key events after
			// exit are no longer forwarded to ContactEditor.
			this.mContactUIElement = null;
			
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ContactComboEditor.ExitEditMode()");
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Enables another class to call InvokePaintBackground
		/// </summary>
		/// <param name="g">The graphics object we'll be drawing on</param>
		/// <param name="rect">The rectangle to draw in</param>
		internal void InternalInvokePaintBackground(Graphics g, Rectangle rect)
		{
			// This runs the base background painting on a caller-supplied Graphics and rectangle,
			// so the UI element can draw the editor's background itself.
			PaintEventArgs e = new PaintEventArgs(g,rect);
			base.InvokePaintBackground(this,e);
		}
		#endregion

		#region event handlers
		/// <summary>
		/// This event handler is called when the control loses input focus.
		/// Used to revert the control to original editing look.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>		
		private void ContactComboEditor_Leave(object sender, EventArgs e)
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.ContactComboEditor_Leave()");
			// Losing focus resets the typing-mode changes from OnAfterCloseUp: list-only style,
			// button on hover, and AllowDrop back on.
			this.DropDownStyle =  Infragistics.Win.DropDownStyle.DropDownList;
			this.DropDownButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
			this.AllowDrop = true;
            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.ContactComboEditor_Leave()");
		}
		#endregion

        #region Event Overrides
        /// <summary>
        /// Overrides the OnKeyPress event
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>This method is overridden in order to enable activation of
        /// contact addition and replacement combobox. This override is required to provide an 'OnPress'
        /// event for the keys like space and enter which generate only KeyDown and KeyUp events.</remarks>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.OnKeyPress()");
            // The key is passed on to the owning ContactEditor before the base combo handles it,
            // so the editor's handlers run first.
            if (this.mContactUIElement != null && this.mContactUIElement.Editor is ContactEditor)
            {
                ((ContactEditor)this.mContactUIElement.Editor).InternalRaiseKeyPress(e);
            }
            base.OnKeyPress(e);
            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.OnKeyPress()");
        }

        /// <summary>
        /// Overrides the OnKeyDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.OnKeyDown()");
            if (this.mContactUIElement != null && this.mContactUIElement.Editor is ContactEditor)
            {
                ((ContactEditor)this.mContactUIElement.Editor).InternalRaiseKeyDown(e);
            }
            base.OnKeyDown(e);
            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.OnKeyDown()");
        }

        /// <summary>
        /// Overrides the OnKeyUp
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ContactComboEditor.OnKeyUp()");

            if (this.mContactUIElement != null && this.mContactUIElement.Editor is ContactEditor)
            {
                ((ContactEditor)this.mContactUIElement.Editor).InternalRaiseKeyUp(e);
            }
            base.OnKeyUp(e);
            Trace.Write(eTraceLevel.INFORMATION, "Exit: ContactComboEditor.OnKeyUp()");

        }

        /// <summary>
        /// Overrides the IsInputKey
        /// </summary>
        /// <param name="keyData"></param>
        /// <remarks>This method is overridden in order to enable the
        /// use of the Tab key as a data entry key. It should Abort the editing 
        /// and select the next cell in the row.</remarks>
        protected override bool IsInputKey(Keys keyData)
        {
            // Any key combination containing the Tab bits counts as an input key, so Tab and
            // Shift+Tab reach the key handlers rather than moving focus between controls.
            if ((keyData & Keys.Tab) != 0)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }
        #endregion
    }

	/// <summary>
	/// A comparer for sorting contact columns
	/// </summary>
	public class ContactSortComparer : IComparer
	{
        #region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ContactSortComparer()
		{}

        #endregion

        #region IComparer Members

		/// <summary>
		/// The IComparer method for comparing values
		/// </summary>
		/// <param name="x">The 1st object to compare</param>
		/// <param name="y">The 2nd object to compare</param>
		/// <returns>This returns the ordering that they should appear in the list</returns>
		public int Compare(object x,object y)
		{
			// Only UltraGridCell values of type Contact or string can be compared; any other
			// value, null included, throws ArgumentException.
			string lXString = "";
			string lYString = "";

			if(!(x is UltraGridCell) || !(y is UltraGridCell))
				throw new ArgumentException("Object passed to ContactSortComparer which was not an UltraGridCell");
			
			object lXContact = ((UltraGridCell) x).Value;
			object lYContact = ((UltraGridCell) y).Value;

			// X first
			if(lXContact is Contact)
			{
				// A Contact is compared through its ToString text, so a Contact and a plain string
				// with the same text compare as equal.
				lXString = ((Contact) lXContact).ToString();
			}
			else if(lXContact is String)
			{
				lXString = (lXContact as String);
			}
			else
				throw new ArgumentException("ContactSortComparer was asked to compare an object which was not a Contact, Contact or a string");
			
			// Now Y
			if(lYContact is Contact)
			{
				lYString = ((Contact) lYContact).ToString();
			}
			else if(lYContact is String)
			{
				lYString = (lYContact as String);
			}
			else
				throw new ArgumentException("ContactSortComparer was asked to compare an object which was not a Contact, Contact or a string");
			
			// String.CompareTo gives a culture-sensitive comparison in the current culture.
			return lXString.CompareTo(lYString);
		}

        #endregion
    }
}
