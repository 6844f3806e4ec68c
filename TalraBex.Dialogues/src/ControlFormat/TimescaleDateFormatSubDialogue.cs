/*
 * Shows a single-page dialogue around a DateFormatControl, with a localised title and blurb set at
 * construction. DateFormatConsumer keeps its own copy and also passes the value to the control.
 * DateFormat and DatePrefix store nothing and read or write the control directly, so reading them
 * after the dialogue closes returns the user's choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.UIState;
using static TalraBex.Constants.Settings;

namespace TalraBex.Dialogues.ControlFormat {
	/// <summary>
	/// The date format subdialogue implementation
	/// </summary>
	public class TimescaleDateFormatSubDialogue : SinglePageDialogueBase {

		private System.ComponentModel.IContainer components;
		private DateFormatControl usrDateFormat;
		/// <summary>
		/// Holds the enum default until the setter runs, while the designer sets the control's
		/// Consumer to DateTime, so the getter can differ from the control until then.
		/// </summary>
		private eDateFormatConsumer mDateFormatConsumer;

		/// <summary>
		/// Constructor for the objects.
		/// </summary>
		public TimescaleDateFormatSubDialogue() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.DATE_FORMAT_DIALOGUE_TITLE];
			lblBlurb.Text = StringCache.Instance[SingleTalraBexStringConstantsAlphabetical.DATE_FORMAT_DIALOGUE_BLURB];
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Dialogues.ControlFormat.TimescaleDateFormatSubDialogue));
			this.usrDateFormat = new TalraBex.Dialogues.ControlFormat.DateFormatControl();
			this.pnlContents.SuspendLayout();
			this.pnlBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlurb
			// 
			this.lblBlurb.Location = new System.Drawing.Point(0, 0);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(386, 0);
			// 
			// pnlContents
			// 
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(386, 194);
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(14, 466);
			this.lblFootnote.Name = "lblFootnote";
			this.lblFootnote.Size = new System.Drawing.Size(482, 16);
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 454);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			this.lblFootnoteCaption.Size = new System.Drawing.Size(518, 1);
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.usrDateFormat);
			this.pnlBody.Location = new System.Drawing.Point(0, 0);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(386, 266);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(326, 206);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(240, 206);
			this.btnOK.Name = "btnOK";
			// 
			// usrDateFormat
			// 
			this.usrDateFormat.Consumer = TalraBex.Common.eDateFormatConsumer.DateTime;
			this.usrDateFormat.Location = new System.Drawing.Point(0, 0);
			this.usrDateFormat.Name = "usrDateFormat";
			this.usrDateFormat.SelectedFormat = null;
			this.usrDateFormat.SelectedPrefix = null;
			this.usrDateFormat.Size = new System.Drawing.Size(384, 192);
			this.usrDateFormat.TabIndex = 5;
			// 
			// TimescaleDateFormatSubDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 238);
			this.Name = "TimescaleDateFormatSubDialogue";
			this.pnlContents.ResumeLayout(false);
			this.pnlBody.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets/Sets the Timescale for which to set date format
		/// </summary>
		public eDateFormatConsumer DateFormatConsumer {
			get {
				return mDateFormatConsumer;
			}
			set {
				mDateFormatConsumer = value;
				// Keeps the field and the control's Consumer in step.
				usrDateFormat.Consumer = mDateFormatConsumer;
			}
		}

		/// <summary>
		/// Get/Set the selected date format
		/// </summary>
		public TalraBexDateFormat DateFormat {
			get {
				// Returns whatever is currently selected in the control, which may be null, as the
				// designer sets it.
				return this.usrDateFormat.SelectedFormat;
			}
			set {
				this.usrDateFormat.SelectedFormat=value;
			}
		}
		/// <summary>
		/// Get/Set the selected date prefix
		/// </summary>
		public DatePrefix DatePrefix {
			get {
				return this.usrDateFormat.SelectedPrefix;
			}
			set {
				this.usrDateFormat.SelectedPrefix=value;
			}
		}
	}
}
