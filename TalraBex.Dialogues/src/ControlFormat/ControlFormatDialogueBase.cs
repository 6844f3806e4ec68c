/*
 * Lays out a single-page formatting dialogue: the constructor anchors the inherited OK and Cancel
 * buttons to the bottom right and hooks Cancel's click handler. Initialise is a virtual no-op that
 * derived dialogues override to load their controls from a control state. Dispose releases this
 * class's component container before handing disposal to the base class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using TalraBex.Language;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Base for single-page formatting dialogues built on SinglePageDialogueBase.
	/// </summary>
	public class ControlFormatDialogueBase : SinglePageDialogueBase, IControlFormatDialogue
	{
		private System.ComponentModel.Container components;
	
		public ControlFormatDialogueBase()
		{
			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.ControlFormatDialogueBase()-->");

			// The buttons this configures are inherited rather than declared here, so the base
			// constructor must already have created them when this runs.
			InitializeComponent();

			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.ControlFormatDialogueBase()<--");
		}
		#region initialisation

		/// <summary>
		/// Does nothing here; derived dialogues override it to load from the control state.
		/// </summary>
		public virtual void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.Initialise(xiState)-->");
			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.Initialise(xiState)<--");
		}

		#endregion

		#region destruction

		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.Dispose-->");
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The local container is released first, then base disposal runs.
			base.Dispose( disposing );
			Trace.Write(eTraceLevel._120_METHODS, "ControlFormatDialogueBase.Dispose<--");
		}
		#endregion

		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.Location = new System.Drawing.Point(322, 334);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.Location = new System.Drawing.Point(236, 334);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			// 
			// FormatTimelineControlDialogueBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 370);
			this.Name = "FormatTimelineControlDialogueBase";
			this.Text = "FormatTimelineControlDialogueBase";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
