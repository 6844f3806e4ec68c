using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.Language;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.DataModel;
using System.ComponentModel;
using TalraBex.Utils.Trace;
using Infragistics.Shared;
using System.Drawing;
using System.Collections;

namespace TalraBex.ControlLib.Grid.Editors.ActivityGroup
{
    /// <summary>
    /// Class that represents the combo editor for the activity group editor
    /// </summary>
    public class ActivityGroupComboEditor : UltraComboEditor, ITalraBexColumnEditor
    {

        #region Protected Members

        /// <summary>
        /// Type here activity group pseudo object which is selected
        /// </summary>
        protected SubActivityGroup mTypeActivityGroup;

        /// <summary>
        /// Click to replace activity group pseudo object which is selected
        /// </summary>
        protected SubActivityGroup mReplaceActivityGroup;
        #endregion

        /// <summary>
        /// The activity group ui element currently being edited
        /// </summary>
        private ActivityGroupEmbeddableUIElement mActivityGroupUIElement;

        #region Constructor

        /// <summary>
        /// Constructor - creates the pseudo objects used and populates
        /// initial list of constants
        /// </summary>
        public ActivityGroupComboEditor()
        {
            // Set first. The one-off focus round trip in OnAfterCloseUp runs only while this is
            // true, which is the first time the replace option is chosen on this instance.
            mFirstTimeFlag = true;

            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.ActivityGroupComboEditor()");

            // Create pseudo object used to show click to replace option
            mReplaceActivityGroup = new SubActivityGroup(Guid.NewGuid());
            // The handler is removed before Type and Title are assigned, so those assignments
            // happen with it already detached.
            mReplaceActivityGroup.ValueChangedHandlerRemove(mReplaceActivityGroup.OnValueChanged);
            mReplaceActivityGroup.Type = eSubActivityGroupType.ActivityTemplate;
            // This title matches the display text given to this entry in PopulateComboBox.
            mReplaceActivityGroup.Title = StringCache.Instance["ClickToReplaceTag"];

            // Create pseudo object used to show type here option
            mTypeActivityGroup = new SubActivityGroup(Guid.NewGuid());
            mTypeActivityGroup.ValueChangedHandlerRemove(mTypeActivityGroup.OnValueChanged);
            mTypeActivityGroup.Type = eSubActivityGroupType.ActivityTemplate;
            mTypeActivityGroup.Title = StringCache.Instance["TypeHereTag"];

            // Display the dropdown button
            this.DropDownStyle = DropDownStyle.DropDown;
            this.AutoSize = false;   

            // Populate the list of activity groups
            PopulateComboBox();

            // Turn the combo back to dropdown on leaving
            Leave += new EventHandler(ActivityGroupComboEditor_Leave);
            
            // Expand the width of the dropdown without changing the width of the combo
            this.DropDownListWidth = -1;

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.ActivityGroupComboEditor()");

        }
        #endregion

        #region ITalraBexColumnEditor Implement

        /// <summary>
        /// True from construction until the first focus round trip in OnAfterCloseUp clears it. It
        /// is never set back to true.
        /// </summary>
        protected bool mFirstTimeFlag;

        /// <summary>
        /// Set the colours of the editor to greyscale...
        /// </summary>
        public void SetGreyscales()
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.SetGreyscales()");
            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.SetGreyscales()");
        }

        /// <summary>
        /// Set the colours of the editor to the normal colour scheme
        /// </summary>
        public void SetColours()
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.SetColours()");
            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.SetColours()");
        }

        /// <summary>
        /// Tell the combo to display the next cell and make it active
        /// </summary>
        public event EventHandler OnMoveToNextCell;

        /// <summary>
        /// Tell the combo to display the prev cell and make it active
        /// </summary>
        public event EventHandler OnMoveToPreviousCell;

        /// <summary>
        /// Set fonts etc from xiAppearance - also repopulates combo as a side-effect
        /// </summary>
        /// <param name="xiAppearance"></param>
        /// <param name="xiForceRefresh"></param>
        public void RefreshAppearance(AppearanceBase xiAppearance, bool xiForceRefresh)
        {

            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.RefreshAppearance()");

            // Get a copy of the editors appearance
            AppearanceBase lAppearance = this.Appearance;
            // Write the font etc data to this appearance
            GridEditorHelper.CopyAppearanceFontData(ref lAppearance, xiAppearance);

            // Also, reset the values in the combo
            PopulateComboBox();

            // Set the dropdown list appearance the same
            lAppearance = this.ValueList.Appearance;
            // The dropdown list gets the same font data, so list text matches the edit portion.
            GridEditorHelper.CopyAppearanceFontData(ref lAppearance, xiAppearance);

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.RefreshAppearance()");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Populate the combobox with the list of constants from the model
        /// </summary>
        public void PopulateComboBox()
        {
            // The list is cleared first, so repeated calls (RefreshAppearance calls this) never
            // duplicate entries. With no current project the list stays empty, without even the
            // replace option.
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.PopulateComboBox()");

            // Clear the list of values
            this.Items.Clear();

            // Only populate if we are connected to data
            if (Interface.Instance.CurrentProject != null)
            {
                // Add the activity groups to the combo box
                IActivityGroupCollectionRO lActivityGroups = Interface.Instance.CurrentProject.ActivityGroups;
                // Null groups and groups with no sub activity groups are skipped. For example,
                // five groups with one empty give four entries plus the replace option.
                foreach (IActivityGroupRO lActivityGroup in lActivityGroups)
                {
                    // Additional if statement needed to pick up activity groups with no
                    // subactivity groups -- such activity groups should not be able to
                    // exist but it hits us here anyway otherwise
                    if ((lActivityGroup != null)
                        && (lActivityGroup.SubActivityGroups != null)
                        && (lActivityGroup.SubActivityGroups.Count > 0))
                    {
                        // The data value is the group's first sub activity group and the display
                        // text is the group's title. EnterEditMode relies on cell values being sub
                        // activity groups.
                        this.Items.Add(lActivityGroup.SubActivityGroups[0], lActivityGroup.Title);
                    }
                }

                // Define the list of activity groups
                // ... the first of which inputs data by replacing
                // the contents of the whole cell...
                this.Items.Add(mReplaceActivityGroup, StringCache.Instance["ClickToReplaceTag"]);
            }

            // The type-here entry is never added here. Once OnAfterCloseUp appends it, the next
            // repopulate clears it away.
            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.PopulateComboBox()");
        }

        /// <summary>
        /// Focus the combobox editor and set it to edit the contents of the grid
        /// </summary>
        /// <returns></returns>
        public bool EnterEditMode(ActivityGroupEmbeddableUIElement xiActivityGroupUIElement)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.EnterEditMode()");

            // Throw an exception if the grid is null
            if (xiActivityGroupUIElement == null)
            {
                // Checked before any state changes, so a null argument leaves the previously
                // stored element in place.
                throw new ArgumentNullException("xiActivityGroupUIElement");
            }

            // Store the activity group ui element we are editing
            mActivityGroupUIElement = xiActivityGroupUIElement;

            // Show the editor before grabbing focus...
            if (!Visible)
            {
                // Made visible before Focus is called, because a hidden control cannot take focus.
                Visible = true;
            }

            // The editor is reparented into the owning control on every entry. If GetControl
            // returns null, it keeps its current parent.
            Control lOwnerContext = mActivityGroupUIElement.Owner.GetControl(
                                                        mActivityGroupUIElement.OwnerContext);

            if (lOwnerContext != null)
            {
                lOwnerContext.Controls.Add(this);
            }

            // Set initial text box data
            object lValue = mActivityGroupUIElement.Owner.GetValue(mActivityGroupUIElement.OwnerContext);
            // The cell value must be a SubActivityGroup with an ActivityGroup set. Otherwise this
            // throws, after the editor has already been shown and stored.
            Text = ((SubActivityGroup)(lValue)).ActivityGroup.Title;

            // The result is whatever Focus returns, which is false when the control could not take
            // focus.
            Trace.Write(eTraceLevel.LOW, "Exit : ActivityGroupComboEditor.EnterEditMode()");

            // Grab focus and return the result
            return Focus();
        }

        /// <summary>
        /// Disable the editor, unspecifying the value if we were editing it
        /// </summary>
        public void ExitEditMode()
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.ExitEditMode()");

            // Null the text in the control 
            Text = String.Empty;

            // Give the focus back to the editor we were editing, giving it an opportunity
            // to intercept the focus changed event...
            if (mActivityGroupUIElement != null)
            {
                Control lOldOwnerContext = mActivityGroupUIElement.Owner.GetControl(
                                                            mActivityGroupUIElement.OwnerContext);
                if (lOldOwnerContext != null)
                {
                    // Focus is handed back only if the editor holds it, so exiting never takes
                    // focus from another control.
                    if (this.ContainsFocus)
                    {
                        lOldOwnerContext.Focus();
                    }
                }
            }

            // Hide the editor
            Visible = false;

            // Discard the current element
            mActivityGroupUIElement = null;

            // With the element cleared, the key overrides stop forwarding events until the next
            // EnterEditMode.
            Trace.Write(eTraceLevel.LOW, "Exit : ActivityGroupComboEditor.ExitEditMode()");

        }


        /// <summary>
        /// Exposes the protected InvokePaintBackground inside the assembly, so another class can
        /// paint this control's background into a given Graphics and rectangle.
        /// </summary>
        internal void InternalInvokePaintBackground(Graphics g, Rectangle rect)
        {
            PaintEventArgs pea = new PaintEventArgs(g, rect);
            this.InvokePaintBackground(this, pea);
        }
        #endregion

        #region Event Handlers

        private void ActivityGroupComboEditor_Leave(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.ActivityGroupComboEditor_Leave()");

            // Set the combo editor back to normal
            this.DropDownStyle = DropDownStyle.DropDown;
            // Undoes the Default style, always-shown button and disabled dropping set in
            // OnAfterCloseUp. With DropDown restored, the next close up can detect the replace
            // choice again.
            this.DropDownButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
            this.AllowDrop = true;

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.ActivityGroupComboEditor_Leave()");
        }

        #endregion

        #region Protected Event Handlers
        /// <summary>
        /// Override the input keyboard checking - ensuring that tabbing does not revert to
        /// talk to the dropdown items
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Tab, with or without modifiers, is treated as input, so it reaches the key overrides
            // and is forwarded instead of moving focus.
            if ((keyData & Keys.Tab) != 0)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Switches the combo to typing mode when the click to replace option is chosen
        /// </summary>
        /// <param name="args"></param>
        protected override void OnAfterCloseUp(EventArgs args)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.OnAfterCloseUp()");

            // Base runs first, so AfterCloseUp listeners see the combo before the style switch
            // below.
            base.OnAfterCloseUp(args);
            
            // Sanity check that an activity group is selected
            if (SelectedItem != null)
            {
                // If normal drop down style with choice already selected
                if ((DropDownStyle == DropDownStyle.DropDown) &&
                    (SelectedItem.DataValue == mReplaceActivityGroup))
                {
                    // ... change to edit mode
                    DropDownStyle = DropDownStyle.Default;

                    // Add the type activity group option... and select it
                    Items.Add(mTypeActivityGroup, StringCache.Instance["TypeHereTag"]);
                    // Add appends, so the last item is the type-here entry just added. With the
                    // style now Default, later close ups skip this branch until Leave restores
                    // DropDown.
                    SelectedItem = this.Items[this.Items.Count - 1];

                    // Make the dropdown button display style as normal again
                    DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;

                    // Turn off dropping
                    this.AllowDrop = false;

                    // Runs once per instance. Focus goes to a throwaway TextBox and back to the
                    // combo, and the box is removed and disposed before the flag is cleared.
                    if (mFirstTimeFlag)
                    {
                        using (TextBox lText = new TextBox())
                        {
                            this.Controls.Add(lText);
                            lText.Focus();
                            this.Focus();
                            this.Controls.Remove(lText);
                        }

                        mFirstTimeFlag = false;
                    }
                }
            }

            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.OnAfterCloseUp()");
        }

        /// <summary>
        /// Override OnKeyPress to ensure we raise off-grid key events
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.OnKeyPress()");

            // Keys are forwarded to the owning ActivityGroupEditor before base handling, but only
            // while an element whose Editor is an ActivityGroupEditor is being edited. Otherwise
            // only base handling runs.
            if ((mActivityGroupUIElement != null)
                && (mActivityGroupUIElement.Editor is ActivityGroupEditor))
            {
                ((ActivityGroupEditor)(mActivityGroupUIElement.Editor)).InternalRaiseKeyPress(e);
            }
            base.OnKeyPress(e);

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.OnKeyPress()");
        }

        /// <summary>
        /// Override OnKeyDown to ensure we raise off-grid key events
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.OnKeyDown()");

            // Same forwarding and ordering as OnKeyPress.
            if ((mActivityGroupUIElement != null)
                && (mActivityGroupUIElement.Editor is ActivityGroupEditor))
            {
                ((ActivityGroupEditor)(mActivityGroupUIElement.Editor)).InternalRaiseKeyDown(e);
            }

            base.OnKeyDown(e);

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.OnKeyDown()");
        }

        /// <summary>
        /// Override OnKeyUp to ensure we raise the off-grid key events
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ActivityGroupComboEditor.OnKeyUp()");

            // Same forwarding and ordering as OnKeyPress.
            if ((mActivityGroupUIElement != null)
                && (mActivityGroupUIElement.Editor is ActivityGroupEditor))
            {
                ((ActivityGroupEditor)(mActivityGroupUIElement.Editor)).InternalRaiseKeyUp(e);
            }

            base.OnKeyUp(e);

            Trace.Write(eTraceLevel.LOW, "Exit: ActivityGroupComboEditor.OnKeyUp()");
        }

        #endregion
    }

    /// <summary>
    /// Basic comparer for the editor to allow us to determine how to sort sub activity groups
    /// </summary>
    public class AGSortComparer : IComparer
    {
        public AGSortComparer()
        {
        }


        #region IComparer Members

        /// <summary>
        /// IComparer implementing the sort comparison code
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            // Both arguments must be UltraGridCell or ArgumentException is thrown. Each cell value
            // maps to a title: ActivityGroup by ToString, SubActivityGroup by its parent's
            // ToString, string as is, DBNull as empty. Any other value, including null, throws
            // ArgumentException.
            string lTitleX = "";
            string lTitleY = "";

            // Ensure they are grid cells
            if (!(x is UltraGridCell) || !(y is UltraGridCell))
            {
                throw new ArgumentException("Object passed to AGSortComparer which was not an UltraGridCell");
            }

            object lValueX = ((UltraGridCell)x).Value;
            object lValueY = ((UltraGridCell)y).Value;

            // Get the values reported in the cell, ie. the activity group they refer to
            // ... and assign to variables
            if (lValueX is DataModel.Objects.ActivityGroup)
            {
                lTitleX = ((DataModel.Objects.ActivityGroup)lValueX).ToString();
            }
            else if (lValueX is DataModel.Objects.SubActivityGroup)
            {
                // A sub activity group sorts under its parent group's text, so it orders together
                // with that group. Its ActivityGroup must be non-null.
                lTitleX = ((DataModel.Objects.SubActivityGroup)lValueX).ActivityGroup.ToString();
            }
            else if (lValueX is string)
            {
                lTitleX = lValueX as string;
            }
            else if (lValueX is DBNull)
            {
                // Happens on template only grids - cant spot a reason for it elsewhere
                lTitleX = "";
            }
            else
            {
                throw new ArgumentException("AGSortComparer was asked to compare an object which was not a ActivityGroup, SubActivityGroup or a string");
            }

            // Titles are compared with String.CompareTo, which is culture-sensitive. An empty
            // title sorts before any non-empty one, so DBNull cells come first when ascending: ""
            // comes before "Alpha".
            if (lValueY is DataModel.Objects.ActivityGroup)
            {
                lTitleY = ((DataModel.Objects.ActivityGroup)lValueY).ToString();
            }
            else if (lValueY is DataModel.Objects.SubActivityGroup)
            {
                lTitleY = ((DataModel.Objects.SubActivityGroup)lValueY).ActivityGroup.ToString();
            }
            else if (lValueY is string)
            {
                lTitleY = lValueY as string;
            }
            else if (lValueY is DBNull)
            {
                // Happens on template only grids - cant spot a reason for it elsewhere
                lTitleY = "";
            }
            else
            {
                throw new ArgumentException("AGSortComparer was asked to compare an object which was not a ActivityGroup, SubActivityGroup or a string");
            }

            // Sort the titles alphabetically
            return lTitleX.CompareTo(lTitleY);

        }
        #endregion
    }
}
