/*
 * Lets the user choose an activity group to assign an event to. InitialiseDialogue must be called
 * before the dialogue is shown: it sets localised texts, binds the combo box to the supplied
 * collection and preselects the default group. The combo's SelectedValueChanged handler, wired in
 * the constructor after InitializeComponent has created the combo, stores each selection.
 * SelectedActivityGroup exposes that stored selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;

namespace TalraBex.Dialogues.TimelineAction
{
	public class AssignEvent : DialogueBase
	{
		private System.Windows.Forms.GroupBox grpAGPicker;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.ComboBox cmbActivityGroup;
		private System.Windows.Forms.Label lblAG;
		/// <summary>
		/// Stays null until the combo raises SelectedValueChanged.
		/// </summary>
		private IActivityGroupRO mSelectedActivityGroup;
		public AssignEvent()
		{
			Trace.Write(eTraceLevel.LOW, "AssignEvent.AssignEvent");

			InitializeComponent();

			cmbActivityGroup.SelectedValueChanged += new System.EventHandler(this.cmbActivityGroup_SelectedValueChanged);

			HelpButton = false;

			Trace.Write(eTraceLevel.LOW, "AssignEvent.AssignEvent EXIT");
		}

		/// <summary>
		/// Header text is the DLGASSIGNEVENT_U string, a space, and a word for the event type.
		/// Event types other than SubActivity and Annotation keep only the trailing space. Items
		/// are listed by their Name property.
		/// </summary>
		public void InitialiseDialogue(IActivityGroupCollectionRO xiActivityGroups, eDataModelItemType xiEventType, IActivityGroupRO xiDefaultAG)
		{
			Trace.Write(eTraceLevel.LOW, "AssignEvent.InitialiseDialogue");

			Text = StringCache.Instance.GetString("MENU_CONTEXT_S");
			lblHeader.Text = StringCache.Instance.GetString("DLGASSIGNEVENT_U");
			lblHeader.Text += " ";

			lblAG.Text = StringCache.Instance.GetString("A_ACTIVITY_GROUP_S");

			if (xiEventType == eDataModelItemType.SubActivity)
			{
				lblHeader.Text += StringCache.Instance.GetString("A_ACTIVITY_S");
			}
			else if (xiEventType == eDataModelItemType.Annotation)
			{
				lblHeader.Text += StringCache.Instance.GetString("A_ANNOTATION_U");
			}

			cmbActivityGroup.DataSource = xiActivityGroups;
			cmbActivityGroup.DisplayMember = "Name";

			if (xiDefaultAG != null)
			{
				cmbActivityGroup.SelectedItem = xiDefaultAG;
			}

			Trace.Write(eTraceLevel.LOW, "AssignEvent.InitialiseDialogue EXIT");
		}

		public IActivityGroupRO SelectedActivityGroup
		{
			get
			{
				return mSelectedActivityGroup;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpAGPicker = new System.Windows.Forms.GroupBox();
			this.lblAG = new System.Windows.Forms.Label();
			this.cmbActivityGroup = new System.Windows.Forms.ComboBox();
			this.lblHeader = new System.Windows.Forms.Label();
			this.grpAGPicker.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(328, 114);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(246, 114);
			this.btnOK.Name = "btnOK";
			// 
			// grpAGPicker
			// 
			this.grpAGPicker.Controls.Add(this.lblAG);
			this.grpAGPicker.Controls.Add(this.cmbActivityGroup);
			this.grpAGPicker.Controls.Add(this.lblHeader);
			this.grpAGPicker.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpAGPicker.Location = new System.Drawing.Point(14, 18);
			this.grpAGPicker.Name = "grpAGPicker";
			this.grpAGPicker.Size = new System.Drawing.Size(390, 88);
			this.grpAGPicker.TabIndex = 2;
			this.grpAGPicker.TabStop = false;
			this.grpAGPicker.Text = "Activity Group";
			// 
			// lblAG
			// 
			this.lblAG.Location = new System.Drawing.Point(14, 58);
			this.lblAG.Name = "lblAG";
			this.lblAG.Size = new System.Drawing.Size(96, 20);
			this.lblAG.TabIndex = 2;
			this.lblAG.Text = "";
			// 
			// cmbActivityGroup
			// 
			this.cmbActivityGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbActivityGroup.Location = new System.Drawing.Point(116, 58);
			this.cmbActivityGroup.Name = "cmbActivityGroup";
			this.cmbActivityGroup.Size = new System.Drawing.Size(266, 21);
			this.cmbActivityGroup.TabIndex = 1;
			// 
			// lblHeader
			// 
			this.lblHeader.Location = new System.Drawing.Point(14, 20);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(370, 36);
			this.lblHeader.TabIndex = 0;
			// 
			// AssignEvent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(420, 148);
			this.Controls.Add(this.grpAGPicker);
			this.Name = "AssignEvent";
			this.Text = "Assign Event";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.grpAGPicker, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.grpAGPicker.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private void cmbActivityGroup_SelectedValueChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.LOW, "AssignEvent.cmbActivityGroup_SelectedValueChanged");

			// No ValueMember is set, so SelectedValue is the bound item itself and the cast holds.
			// The value is null when nothing is selected.
			mSelectedActivityGroup = (IActivityGroupRO)cmbActivityGroup.SelectedValue;

			Trace.Write(eTraceLevel.LOW, "AssignEvent.cmbActivityGroup_SelectedValueChanged EXIT");
		}
	}
}
