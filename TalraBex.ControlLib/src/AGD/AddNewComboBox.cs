/*
 * Lets the user pick a value from a drop-down list or type a new one in a text editor that sits in
 * the same space: both child editors fill the control, and whichever is brought to the front is
 * the one shown. Populate fills the list and appends a trailing "click to replace" entry. Picking
 * that entry swaps in the text editor. Enter, leaving the control, ForceExitEdit, or choosing a
 * real item all end in EditComplete, which stores the result, shows the list again, resets the
 * text editor to its prompt and raises OnEditComplete. The flag mSettingUpControls keeps selection
 * changes made by code from being handled as user picks, and mInEditComplete blocks re-entry.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.AGD
{
	public class AddNewComboBox : UserControl
    {
        public override System.Drawing.Font Font
        {
            get 
            {
                Trace.Write(eTraceLevel.TRACE_DETAIL, "Get the property Font");
                return base.Font;
            }
            set 
            {
                Trace.Write(eTraceLevel.TRACE_DETAIL, "Set the property Font");
                base.Font = value;
                // Both child editors get the same font so the list and the text editor line up
                // when swapped.
                cbxAvailable.Font = value;
                cbxNew.Font = value;
            }
        }

		#region Fields

		public event EventHandler					OnEditComplete;
		/// <summary>
		/// Compared by reference only, so no real data value can be mistaken for the "click to
		/// replace" entry.
		/// </summary>
		protected object							mNewPlaceHolder = new object();
		/// <summary>
		/// The "type here" prompt shown in cbxNew; EditComplete treats any other state of cbxNew as
		/// typed text.
		/// </summary>
		protected object							mTypeHerePlaceHolder = new object();

		/// <summary>
		/// Result read by GetSelectedItem; set by Populate, by a real pick in the list, or by typed
		/// text.
		/// </summary>
		protected object							mSelectedItem;
		protected bool								mSettingUpControls;
		protected bool								mInEditComplete;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cbxAvailable;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cbxNew;
		private System.ComponentModel.Container components = null;

		#endregion
		public AddNewComboBox()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.AddNewComboBox()");
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Clears the placeholder text the designer code assigns.
			cbxAvailable.Text = null;
			cbxNew.Text = null;
			cbxAvailable.SelectionChanged		+= new EventHandler(cbxAvailable_SelectionChanged);
			cbxAvailable.AfterCloseUp			+= new EventHandler(cbxAvailable_AfterCloseUp);
			cbxNew.KeyDown						+= new KeyEventHandler(cbxNew_KeyDown);
			cbxAvailable.MouseLeave				+= new EventHandler(cbx_MouseLeave);
			cbxNew.MouseLeave					+= new EventHandler(cbx_MouseLeave);
			cbxNew.Resize						+= new EventHandler(Combo_Resize);
			cbxAvailable.Resize					+= new EventHandler(Combo_Resize);

			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.AddNewComboBox()");
		}

		public void ForceExitEdit()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.ForceExitEdit()");
			EditComplete();
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.ForceExitEdit()");
		}

		/// <summary>
		/// Populates the control with new data.
		/// </summary>
		/// <param name="xiValues">List of [DataValue]-[DisplayedValue] pairs.</param>
		/// <param name="xiSelected">DataValue to display in the box.</param>
		public virtual void Populate(Pair[] xiValues, object xiSelected)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.Populate()");
			// Raised so that the SelectedIndex changes below do not reach the selection handler
			// and complete an edit.
			mSettingUpControls = true;

			cbxAvailable.Items.Clear();
			int lIndex = 0;
			bool lSelectedFound = false;
			foreach(Pair lPair in xiValues)
			{
				cbxAvailable.Items.Add(lPair.First, lPair.Second.ToString());
				// When several pairs match, each match moves the selection, so the last one wins.
				if(lPair.First.Equals(xiSelected))
				{
					cbxAvailable.SelectedIndex = lIndex;
					mSelectedItem = xiSelected;
					lSelectedFound = true;
				}
				lIndex++;
			}
			// Example: values (1,"A"),(2,"B") with xiSelected 3 give the items A, B, 3 with index
			// 2 selected, then the "click to replace" entry at index 3.
			if((!lSelectedFound) && (xiSelected != null))
			{
				//Selected item could not be found, so add it anyway.
				cbxAvailable.Items.Add(xiSelected, xiSelected.ToString());
				mSelectedItem = xiSelected;
				cbxAvailable.SelectedIndex = lIndex;
			}
			else if((!lSelectedFound) && (cbxAvailable.Items.Count > 0))
			{
				//Nothing was set to be selected, so a value will be chosen
				cbxAvailable.SelectedIndex = 0;
				mSelectedItem = cbxAvailable.SelectedItem.DataValue;
			}
			// Always added last, after any extra selected item.
			cbxAvailable.Items.Add(mNewPlaceHolder, StringCache.Instance["ClickToReplaceTag"]);
			cbxNew.Items.Clear();
			cbxNew.Items.Add(mTypeHerePlaceHolder, StringCache.Instance["TypeHereTag"]);
			cbxNew.SelectedIndex = 0;
			mSettingUpControls = false;
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.Populate()");
		}

		public object GetSelectedItem()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.GetSelectedItem()");
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.GetSelectedItem()");
			return(mSelectedItem);
		}

		protected override void OnLeave(EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.OnLeave()");
			base.OnLeave (e);
			EditComplete();
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.OnLeave()");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose ( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			cbxAvailable = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			cbxNew = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			((System.ComponentModel.ISupportInitialize)(this.cbxAvailable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxNew)).BeginInit();
			this.SuspendLayout();
			// 
			// cbxAvailable
			// 
			cbxAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbxAvailable.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.cbxAvailable.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbxAvailable.Location = new System.Drawing.Point(0, 0);
			this.cbxAvailable.Name = "cbxAvailable";
			this.cbxAvailable.Size = new System.Drawing.Size(128, 21);
			this.cbxAvailable.TabIndex = 0;
			this.cbxAvailable.Text = "ultraComboEditor1";
			// 
			// cbxNew
			// 
			cbxNew.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbxNew.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.cbxNew.Location = new System.Drawing.Point(0, 0);
			this.cbxNew.Name = "cbxNew";
			this.cbxNew.Size = new System.Drawing.Size(128, 21);
			this.cbxNew.TabIndex = 1;
			this.cbxNew.Text = "ultraComboEditor2";
			// 
			// AddNewComboBox
			// 
			this.Controls.Add(this.cbxAvailable);
			this.Controls.Add(this.cbxNew);
			this.Name = "AddNewComboBox";
			this.Size = new System.Drawing.Size(128, 24);
			((System.ComponentModel.ISupportInitialize)(this.cbxAvailable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxNew)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Event Handlers
		private void cbxAvailable_SelectionChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.cbxAvailable_SelectionChanged()");
			if(!mSettingUpControls)
			{
				// Choosing the trailing entry resets cbxNew to its prompt, shows it and selects
				// the prompt text, so typing overwrites it.
				if(cbxAvailable.SelectedItem.DataValue == mNewPlaceHolder)
				{
					cbxNew.Items.Clear();
					cbxNew.Items.Add(mTypeHerePlaceHolder, StringCache.Instance["TypeHereTag"]);
					cbxNew.SelectedIndex = 0;
					cbxNew.BringToFront();
					cbxNew.Focus();
					cbxNew.SelectionStart = 0;
					cbxNew.SelectionLength = cbxNew.Text.Length;
				}
				else
				{
					// A real item ends the edit at once.
					mSelectedItem = cbxAvailable.SelectedItem.DataValue;
					EditComplete();
				}
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.cbxAvailable_SelectionChanged()");
		}

		protected void EditComplete()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.EditComplete()");
			if(!mInEditComplete)
			{
				//Eclipsed by a flag to prevent multiple calls when focus gets lost.
				mInEditComplete = true;

				mSettingUpControls = true;
				// Handing focus to the parent makes this control lose focus, and OnLeave then
				// calls EditComplete again; the mInEditComplete flag absorbs that nested call.
				if(this.ContainsFocus)
				{
					this.Parent.Focus();
				}
				// Anything other than the untouched tag counts as typed text. The text is added to
				// cbxAvailable and the list selection is moved to it; GetSelectedItem returns
				// it.
				if(cbxNew.SelectedItem == null || cbxNew.SelectedItem.DataValue != mTypeHerePlaceHolder)
				{
					mSelectedItem = cbxNew.Text;
					cbxAvailable.Items.Add(mSelectedItem, mSelectedItem.ToString());
					cbxAvailable.SelectedIndex = cbxAvailable.Items.Count - 1;
				}
				// Shows the list again and puts the text editor back to its prompt, ready for the
				// next "click to replace".
				cbxAvailable.BringToFront();
				cbxNew.Items.Clear();
				cbxNew.Items.Add(mTypeHerePlaceHolder, StringCache.Instance["TypeHereTag"]);
				cbxNew.SelectedIndex = 0;
				if(OnEditComplete != null)
				{
					OnEditComplete(this, new EventArgs());
				}
				mSettingUpControls = false;
				mInEditComplete = false;
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.EditComplete()");
		}

		private void cbxNew_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.cbxNew_KeyDown()");
			if(e.KeyData == Keys.Return)
			{
				EditComplete();
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.EditComplcbxNew_KeyDownete()");
		}

		private void Combo_Resize(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: AddNewComboBox.Combo_Resize()");
			// Keeps the control as tall as the taller child, since both fill the same area.
			this.Height = Math.Max(cbxAvailable.Height, cbxNew.Height);
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: AddNewComboBox.Combo_Resize()");
		}
		#endregion

		/// <summary>
		/// After Populate this counts the trailing "click to replace" entry and any extra selected
		/// item, e.g. two pairs plus an unmatched selection give 4.
		/// </summary>
		public int ItemCount
		{
			get
			{
				if(cbxAvailable != null && cbxAvailable.Items != null)
				{
					return cbxAvailable.Items.Count;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Passes a mouse leave from either child on as a mouse leave of this control.
		/// </summary>
		private void cbx_MouseLeave(object sender, System.EventArgs e)
		{
			this.OnMouseLeave( new EventArgs() );
		}

		private void cbxAvailable_AfterCloseUp(object sender, EventArgs e)
		{
			// The "click to replace" entry is left out here because the selection handler already
			// switches to the text editor for it.
			if(cbxAvailable.SelectedItem != null && cbxAvailable.SelectedItem.DataValue != null && cbxAvailable.SelectedItem.DataValue != mNewPlaceHolder)
			{
				EditComplete();
			}
		}
    }
}
