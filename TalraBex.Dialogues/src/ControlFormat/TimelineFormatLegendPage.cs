/*
 * Provides the legend formatting page for a timeline control. The constructor localises the
 * labels, fills the font style and size lists and hooks change events to OnChanged. Initialise
 * reads a TimelineControlState, builds eight LegendEditor rows under the column headers, pushes
 * the font controls down below them, selects the stored font and clears Dirty. SaveChanges then
 * builds a fresh LegendData from the editors and lists and returns it, with the show-legend flag
 * when that changed, inside an UpdateCommand. Without a prior Initialise on a
 * TimelineControlState, mState stays null and SaveChanges returns null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel.UIState;
using TalraBex.Dialogues;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.Commands;
using static TalraBex.Constants.Settings;

namespace TalraBex.Dialogues.ControlFormat {
	/// <summary>
	/// An implementation of a control format page for the Legend components & formatting
	/// </summary>
	public class TimelineFormatLegendPage : ControlFormatDialoguePageBase {
		private System.Windows.Forms.Label lblShown;
		private System.Windows.Forms.Label lblFontSize;
		private System.Windows.Forms.Label lblFontStyle;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cbxFontSize;
		System.Windows.Forms.Label lblLegendText;
		Infragistics.Win.UltraWinEditors.UltraComboEditor cbxFontStyle;
		System.Windows.Forms.CheckBox chkShowLegend;
		System.Windows.Forms.Label lblLegendHeader;
		/// <summary>
		/// Set only by Initialise; null when the supplied state is not a TimelineControlState.
		/// </summary>
		private TalraBex.DataModel.UIState.TimelineControlState mState;
		/// <summary>
		/// Legend slot i (numbered 1 to 8 in LegendData) lives at index i-1; stays null until
		/// Initialise finds LegendData.
		/// </summary>
		private TalraBex.ControlLib.Misc.LegendEditor[] mLegendEditors;

		/// <summary>
		/// Default constructor for a Legend Page
		/// </summary>
		public TimelineFormatLegendPage() {
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.Ctor start");
			#endregion

			InitializeComponent();

			this.lblLegendText.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.LEGEND_TEXT];
			this.lblShown.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.SHOWN];
			this.lblFontSize.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.FONT_SIZE];
			this.lblFontStyle.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.FONT_STYLE];

			this.lblLegendHeader.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.LEGEND];
			FormatSubsectionLabel(this.lblLegendHeader );

			this.chkShowLegend.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.SHOW_LEGEND];

			// Initialise selects by comparing values, so this order only decides display and the
			// default, Regular at index 0.
			this.cbxFontStyle.Items.Add(FontStyle.Regular);
			this.cbxFontStyle.Items.Add(FontStyle.Bold);
			this.cbxFontStyle.Items.Add(FontStyle.Italic);
			this.cbxFontStyle.Items.Add(FontStyle.Bold | FontStyle.Italic);
			this.cbxFontStyle.SelectedIndex=0;

			// Each size is added as an int, and Initialise and SaveChanges rely on that by testing
			// the item's DataValue with `is int`.
			int[] tFontSizes = (int[])TalraBex.Constants.Settings.Application.LEGEND_FONT_SIZE_INTS.Clone();
			for(int i=0;i<tFontSizes.Length;i++) {
				this.cbxFontSize.Items.Add(tFontSizes[i]);
			}
			this.cbxFontSize.SelectedIndex=0;

			// Set up the change event handler
			this.cbxFontSize.SelectionChanged += new EventHandler(this.PageDataChanged);
			this.cbxFontStyle.SelectionChanged += new EventHandler(this.PageDataChanged);
			this.chkShowLegend.CheckedChanged += new EventHandler(PageDataChanged);
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.Ctor finished");
			#endregion
		}

		/// <summary>
		/// Initialises the format page with data from the specified 
		/// object
		/// </summary>
		/// <param name="xiState">The object from which to extract the data</param>
		override public void Initialise(ControlState xiState) {
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.Initialise start");
			#endregion

			// The as-cast leaves mState null for other ControlState types, so nothing is loaded,
			// but Dirty is still cleared below.
			mState=xiState as TimelineControlState;
			if(this.mState!=null) {
				this.chkShowLegend.Checked=this.mState.ShowTimelineLegend;

				LegendData tData=this.mState.LegendData;
				int tTabIndex=0;
				
				if(tData!=null) {
					mLegendEditors=new LegendEditor[8];

					// Rows are stacked from the checkbox's left edge, starting just under the
					// Shown header, each one a full editor height below the last.
					int tXPos=this.chkShowLegend.Left;
					int tYPos=this.lblShown.Bottom;

					for(int i=1;i<=8;i++) {
						LegendEditor tEditor = new LegendEditor();
						tEditor.Location = new Point(tXPos, tYPos);

						tEditor.LegendText = tData.GetLegendLabel(i);
						tEditor.LegendColour = tData.GetLegendColour(i);
						tEditor.ShowLegend = tData.GetLegendShown(i);

						tEditor.OnLegendTextChanged+= new EventHandler(this.PageDataChanged);
						tEditor.OnShownStatusChanged+= new EventHandler(this.PageDataChanged);
						// Shown-status changes also rerun the rule that keeps at least one legend
						// shown.
						tEditor.OnShownStatusChanged+= new EventHandler(this.mLegendEditors_SelectionChanged);
						
						mLegendEditors[i-1] = tEditor;
						this.Controls.Add(tEditor);
						// Tab order runs 0 to 7 across the editors and then continues into the
						// font controls.
						tEditor.TabIndex=tTabIndex;

						tYPos += tEditor.Height;
						tTabIndex++;
					}

					// Update positions of Font style and Font size
					int tOffset=tYPos-this.lblShown.Bottom;
					this.lblFontStyle.Top+=tOffset;
					this.lblFontStyle.TabIndex=tTabIndex++;
					this.cbxFontStyle.Top+=tOffset;
					this.cbxFontStyle.TabIndex=tTabIndex++;
					this.lblFontSize.Top+=tOffset;
					this.lblFontSize.TabIndex=tTabIndex++;
					this.cbxFontSize.Top+=tOffset;
					this.cbxFontSize.TabIndex=tTabIndex++;

					// FontSize is cast to int before comparing, so 10.5 matches the item 10. If
					// nothing matches, the earlier selection stays.
					for(int i=0;i<this.cbxFontSize.Items.Count;i++) {
						if(this.cbxFontSize.Items[i].DataValue is int) {
							if((int)this.cbxFontSize.Items[i].DataValue==(int)tData.FontSize) {
								this.cbxFontSize.SelectedIndex=i;
								break;
							}
						}
					}
					// Only the four listed styles can match. Any other combination leaves the
					// previous selection in place.
					for(int i=0;i<this.cbxFontStyle.Items.Count;i++) {
						if(this.cbxFontStyle.Items[i].DataValue is FontStyle) {
							if((FontStyle)this.cbxFontStyle.Items[i].DataValue==tData.FontStyle) {
								this.cbxFontStyle.SelectedIndex=i;
								break;
							}
						}
					}
				}
			}
			// Setting Checked and SelectedIndex above fires the change handlers, so Dirty is
			// cleared only after loading is done.
			this.Dirty=false;
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.Initialise finished");
			#endregion
		}

		/// <summary>
		/// Make the changes to one or more objects based on the data in this dialogue
		/// </summary>
		/// <returns></returns>
		override public CommandBase SaveChanges() {
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.SaveChanges start");
			#endregion

			CommandBase tCommand = null;

			if(this.mState!=null) {
				// A new object is filled rather than mState.LegendData being edited, so the state
				// changes only when the returned command runs.
				LegendData tData=new LegendData();

				// The null check skips the copy when Initialise found no LegendData.
				for(int i=1;mLegendEditors!=null && i<=mLegendEditors.Length;i++) {
					tData.SetLegendLabel(i,mLegendEditors[i-1].LegendText);
					tData.SetLegendShown(i,mLegendEditors[i-1].ShowLegend);
				}
				object oFont=this.cbxFontSize.SelectedItem.DataValue;
				object oStyle=this.cbxFontStyle.SelectedItem.DataValue;
				// The int list value is widened to the float FontSize, e.g. 12 becomes 12.0f.
				if(oFont is int) {
					tData.FontSize=(float)(int)this.cbxFontSize.SelectedItem.DataValue;
				}
				if(oStyle is FontStyle) {
					tData.FontStyle=(FontStyle)this.cbxFontStyle.SelectedItem.DataValue;
				}

				// Keys are PropertyInfo objects of TimelineControlState. The legend data is always
				// included, while the show flag is added only when it differs from the state.
				Hashtable tProperties = new Hashtable();
				tProperties.Add(typeof(TimelineControlState).GetProperty(SingleTalraBexStringConstantsCamelCase.INTERNALLEGENDDATA),tData);

				if(chkShowLegend.Checked!=this.mState.ShowTimelineLegend) {
					tProperties.Add(typeof(TimelineControlState).GetProperty(SingleTalraBexStringConstantsCamelCase.SHOWTIMELINELEGEND),chkShowLegend.Checked);
				}

				// The command is only built here. Running it is left to the caller.
				tCommand = new UpdateCommand(mState,tProperties);
			}
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.SaveChanges finished");
			#endregion

			return tCommand;
		}

		/// <summary>
		/// Called when any data on the page is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void PageDataChanged(object sender, System.EventArgs e) {
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.PageDataChanged - start");
			#endregion

			this.OnChanged();
			#region Code for QA Debugging purpose only

			Trace.Write(eTraceLevel.VERBOSE,"TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage.PageDataChanged - end");
			#endregion
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Visual Designer code for this control
		private void InitializeComponent() {
			this.cbxFontStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cbxFontSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblFontStyle = new System.Windows.Forms.Label();
			this.lblFontSize = new System.Windows.Forms.Label();
			this.lblShown = new System.Windows.Forms.Label();
			this.lblLegendText = new System.Windows.Forms.Label();
			this.chkShowLegend = new System.Windows.Forms.CheckBox();
			this.lblLegendHeader = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cbxFontStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxFontSize)).BeginInit();
			this.SuspendLayout();
			// 
			// cbxFontStyle
			// 
			this.cbxFontStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbxFontStyle.Location = new System.Drawing.Point(122, 92);
			this.cbxFontStyle.Name = "cbxFontStyle";
			this.cbxFontStyle.Size = new System.Drawing.Size(88, 21);
			this.cbxFontStyle.TabIndex = 6;
			this.cbxFontStyle.ValueChanged += new System.EventHandler(this.cbxFontStyle_ValueChanged);
			// 
			// cbxFontSize
			// 
			this.cbxFontSize.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbxFontSize.Location = new System.Drawing.Point(122, 116);
			this.cbxFontSize.Name = "cbxFontSize";
			this.cbxFontSize.Size = new System.Drawing.Size(48, 21);
			this.cbxFontSize.TabIndex = 5;
			this.cbxFontSize.ValueChanged += new System.EventHandler(this.cbxFontSize_ValueChanged);
			// 
			// lblFontStyle
			// 
			this.lblFontStyle.Location = new System.Drawing.Point(14, 94);
			this.lblFontStyle.Name = "lblFontStyle";
			this.lblFontStyle.Size = new System.Drawing.Size(104, 18);
			this.lblFontStyle.TabIndex = 4;
			this.lblFontStyle.Text = "Font Style:";
			this.lblFontStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFontSize
			// 
			this.lblFontSize.Location = new System.Drawing.Point(14, 118);
			this.lblFontSize.Name = "lblFontSize";
			this.lblFontSize.Size = new System.Drawing.Size(104, 18);
			this.lblFontSize.TabIndex = 3;
			this.lblFontSize.Text = "Font Size:";
			this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblShown
			// 
			this.lblShown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblShown.Location = new System.Drawing.Point(250, 56);
			this.lblShown.Name = "lblShown";
			this.lblShown.Size = new System.Drawing.Size(42, 20);
			this.lblShown.TabIndex = 2;
			this.lblShown.Text = "Shown";
			// 
			// lblLegendText
			// 
			this.lblLegendText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLegendText.Location = new System.Drawing.Point(64, 56);
			this.lblLegendText.Name = "lblLegendText";
			this.lblLegendText.Size = new System.Drawing.Size(44, 20);
			this.lblLegendText.TabIndex = 1;
			this.lblLegendText.Text = "Legend";
			// 
			// chkShowLegend
			// 
			this.chkShowLegend.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkShowLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowLegend.Location = new System.Drawing.Point(16, 24);
			this.chkShowLegend.Name = "chkShowLegend";
			this.chkShowLegend.Size = new System.Drawing.Size(156, 20);
			this.chkShowLegend.TabIndex = 17;
			this.chkShowLegend.Text = "ChkShowLegend";
			this.chkShowLegend.CheckedChanged += new System.EventHandler(this.chkShowLegend_CheckedChanged);
			// 
			// lblLegendHeader
			// 
			this.lblLegendHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLegendHeader.Location = new System.Drawing.Point(8, 0);
			this.lblLegendHeader.Name = "lblLegendHeader";
			this.lblLegendHeader.Size = new System.Drawing.Size(526, 16);
			this.lblLegendHeader.TabIndex = 18;
			this.lblLegendHeader.Text = "lblLegendHeader";
			// 
			// TimelineFormatLegendPage
			// 
			this.Controls.Add(this.lblLegendHeader);
			this.Controls.Add(this.chkShowLegend);
			this.Controls.Add(this.lblShown);
			this.Controls.Add(this.cbxFontStyle);
			this.Controls.Add(this.cbxFontSize);
			this.Controls.Add(this.lblFontStyle);
			this.Controls.Add(this.lblLegendText);
			this.Controls.Add(this.lblFontSize);
			this.Name = "TimelineFormatLegendPage";
			this.Size = new System.Drawing.Size(542, 474);
			((System.ComponentModel.ISupportInitialize)(this.cbxFontStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxFontSize)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Inline event handlers
		//
		// Methods to declare as dirty on changes and to keep at least one legend shown
		// 
		private void chkShowLegend_CheckedChanged(object sender, System.EventArgs e) {
			this.OnChanged();
		}
		private void cbxFontStyle_ValueChanged(object sender, System.EventArgs e) {
			this.OnChanged();
		}

		private void cbxFontSize_ValueChanged(object sender, System.EventArgs e) {
			this.OnChanged();
		}
		private void mLegendEditors_SelectionChanged(object sender, System.EventArgs e) {
			// Counts the shown rows. With one or none shown, the shown rows are disabled so they
			// cannot be unticked. With two or more, they are re-enabled. Hidden rows keep their
			// Enabled state. For example, with two shown, hiding one gives a count of 1 and
			// disables the other.
			int tCount=0;
			foreach(LegendEditor tLegendEditor in mLegendEditors) {
				if(tLegendEditor.ShowLegend) {
					tCount++;
				}
			}
			// The last shown legend cannot be hidden
			if(tCount<=1) {
				foreach(LegendEditor tLegendEditor in mLegendEditors) {
					if(tLegendEditor.ShowLegend) {
						tLegendEditor.Enabled=false;
					}
				}
			}
			else {
				foreach(LegendEditor tLegendEditor in mLegendEditors) {
					if(tLegendEditor.ShowLegend) {
						tLegendEditor.Enabled=true;
					}
				}
			}
		}
		#endregion
	}
}
