/*
 * Popup that offers two groupings, activity group and contact, with the current one selected.
 * Picking an entry or clicking picSave sends the chosen column to the callback and closes the
 * popup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Language;

namespace TalraBex.ControlLib.Misc
{
    public class ActionListOverTimeSortPopup : AutohidePopup
    {
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lbxGroups;

        private ActionListOverTimeSortPopup.PopupCallBack mCallBack;
        public delegate void PopupCallBack(DataModel.UIState.eColumn xiColumn);

        /// <summary>
        /// Any grouping other than ActivityGroup selects the contact entry, at index 1.
        /// </summary>
        public ActionListOverTimeSortPopup(PopupCallBack lCallBack, DataModel.UIState.eColumn xiCurrentGrouping) : base()
        {
            InitializeComponent();

            mCallBack = lCallBack;

            lbxGroups.Items.Add(StringCache.Instance["ActivityGroupTag"]);
            lbxGroups.Items.Add(StringCache.Instance["ContactTag"]);
            switch (xiCurrentGrouping)
            {
                case DataModel.UIState.eColumn.ActivityGroup:
                {
                    lbxGroups.SelectedIndex = 0;
                    break;
                }
                default:
                {
                    lbxGroups.SelectedIndex = 1;
                    break;
                }
            }
            // Attached only after the initial SelectedIndex is set, so opening the popup does not
            // trigger the callback.
            lbxGroups.SelectedIndexChanged += new EventHandler(lbxGroups_SelectedIndexChanged);
        }

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
        }
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.lbxGroups = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // picSave
            // 
            this.picSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSave.Location = new System.Drawing.Point(107, 0);
            this.picSave.Name = "picSave";
            this.picSave.Click += new System.EventHandler(this.lbxGroups_SelectedIndexChanged);
            // 
            // btnExit
            // 
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(3, 3);
            // 
            // picClose
            // 
            this.picClose.Location = new System.Drawing.Point(126, 0);
            this.picClose.Name = "picClose";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Change Grouping";
            // 
            // lbxGroups
            // 
            this.lbxGroups.Location = new System.Drawing.Point(2, 20);
            this.lbxGroups.Name = "lbxGroups";
            this.lbxGroups.Size = new System.Drawing.Size(140, 30);
            this.lbxGroups.TabIndex = 2;
            // 
            // ActionListOverTimeSortPopup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(144, 52);
            this.Controls.Add(this.lbxGroups);
            this.Controls.Add(this.label1);
            this.Name = "ActionListOverTimeSortPopup";
            this.TransparencyKey = System.Drawing.Color.Brown;
            this.Controls.SetChildIndex(this.btnExit, 0);
            this.Controls.SetChildIndex(this.picSave, 0);
            this.Controls.SetChildIndex(this.picClose, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lbxGroups, 0);
            this.ResumeLayout(false);

        }
		#endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.SuspendLayout();

            // Pins picClose to the right edge and stretches the list to the width minus 2 pixels
            // on each side.
            picClose.Left = Width - 2 - picClose.Width;

            lbxGroups.Left = 2;
            lbxGroups.Width = this.Width - 4;

            this.ResumeLayout();
        }

        /// <summary>
        /// Index 0 maps to ActivityGroup. Any other index, including -1 when nothing is selected,
        /// maps to ResponsibleContact. The list is disabled before the callback so it cannot be
        /// changed again before the popup closes.
        /// </summary>
        private void lbxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbxGroups.Enabled = false;
            if (lbxGroups.SelectedIndex == 0)
            {
                mCallBack.Invoke(DataModel.UIState.eColumn.ActivityGroup);
            }
            else
            {
                mCallBack.Invoke(DataModel.UIState.eColumn.ResponsibleContact);
            }
            Close();
        }
    }
}
