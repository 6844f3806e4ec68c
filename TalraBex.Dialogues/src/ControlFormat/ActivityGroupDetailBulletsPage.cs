/*
 * A dialogue page where the user picks which bullet headings an activity group detail header
 * shows, and whether Brilanixs are shown. Initialise finds the header state behind the state it is
 * given, fills in the captions, ticks boxes from that state, and only then wires the change
 * handlers. SaveChanges compares the boxes with the same state and returns an UpdateCommand
 * holding only the changed properties, or null when nothing differs. Initialise must run first,
 * because it is the only place mState is set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win;
using TalraBex.Commands;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.Language;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for ActivityGroupDetailBulletsPage.
	/// </summary>
    public class ActivityGroupDetailBulletsPage : ControlFormatDialoguePageBase
	{
        private System.Windows.Forms.CheckBox chkBudget;
        private System.Windows.Forms.CheckBox chkObjectives;
        private System.Windows.Forms.CheckBox chkDeliverables;
        private System.Windows.Forms.CheckBox chkShowBrilanixs;
        private System.Windows.Forms.CheckBox chkKeyIssues;
        private System.Windows.Forms.CheckBox chkSuccessMetrics;
		private System.Windows.Forms.Label		lblBlurb;
        private System.Windows.Forms.CheckBox chkComments;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The header state this page reads and writes. It stays null until Initialise finds a
        /// matching state; while it is null, no box is ticked from state and SaveChanges returns
        /// null.
        /// </summary>
        private ActivityGroupDetailHeaderControlState mState;

		public ActivityGroupDetailBulletsPage()
		{
			// Builds the designer controls before Initialise sets their captions and ticks.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from a finaliser.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.chkBudget = new System.Windows.Forms.CheckBox();
            this.chkObjectives = new System.Windows.Forms.CheckBox();
            this.chkDeliverables = new System.Windows.Forms.CheckBox();
            this.chkShowBrilanixs = new System.Windows.Forms.CheckBox();
            this.chkKeyIssues = new System.Windows.Forms.CheckBox();
            this.chkSuccessMetrics = new System.Windows.Forms.CheckBox();
			this.lblBlurb = new System.Windows.Forms.Label();
            this.chkComments = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkBudget
            // 
            this.chkBudget.BackColor = System.Drawing.Color.White;
            this.chkBudget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkBudget.Location = new System.Drawing.Point(220, 48);
            this.chkBudget.Name = "chkBudget";
            this.chkBudget.Size = new System.Drawing.Size(166, 20);
            this.chkBudget.TabIndex = 31;
            this.chkBudget.Text = "Budget";
            // 
            // chkObjectives
            // 
            this.chkObjectives.BackColor = System.Drawing.Color.White;
            this.chkObjectives.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkObjectives.Location = new System.Drawing.Point(16, 24);
            this.chkObjectives.Name = "chkObjectives";
            this.chkObjectives.Size = new System.Drawing.Size(166, 20);
            this.chkObjectives.TabIndex = 27;
            this.chkObjectives.Text = "Objectives";
            // 
            // chkDeliverables
            // 
            this.chkDeliverables.BackColor = System.Drawing.Color.White;
            this.chkDeliverables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDeliverables.Location = new System.Drawing.Point(16, 72);
            this.chkDeliverables.Name = "chkDeliverables";
            this.chkDeliverables.Size = new System.Drawing.Size(166, 20);
            this.chkDeliverables.TabIndex = 29;
            this.chkDeliverables.Text = "Deliverables";
            // 
            // chkShowBrilanixs
            // 
            this.chkShowBrilanixs.BackColor = System.Drawing.Color.White;
            this.chkShowBrilanixs.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkShowBrilanixs.Location = new System.Drawing.Point(16, 114);
            this.chkShowBrilanixs.Name = "chkShowBrilanixs";
            this.chkShowBrilanixs.Size = new System.Drawing.Size(339, 20);
            this.chkShowBrilanixs.TabIndex = 26;
            // 
            // chkKeyIssues
            // 
            this.chkKeyIssues.BackColor = System.Drawing.Color.White;
            this.chkKeyIssues.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkKeyIssues.Location = new System.Drawing.Point(16, 48);
            this.chkKeyIssues.Name = "chkKeyIssues";
            this.chkKeyIssues.Size = new System.Drawing.Size(166, 20);
            this.chkKeyIssues.TabIndex = 28;
            this.chkKeyIssues.Text = "Key Issues";
            // 
            // chkSuccessMetrics
            // 
            this.chkSuccessMetrics.BackColor = System.Drawing.Color.White;
            this.chkSuccessMetrics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSuccessMetrics.Location = new System.Drawing.Point(220, 24);
            this.chkSuccessMetrics.Name = "chkSuccessMetrics";
            this.chkSuccessMetrics.Size = new System.Drawing.Size(166, 20);
            this.chkSuccessMetrics.TabIndex = 30;
            this.chkSuccessMetrics.Text = "Success Metrics";
            // 
			// lblBlurb
			// 
			this.lblBlurb.Location = new System.Drawing.Point(8, 0);
			this.lblBlurb.Name = "label1";
			this.lblBlurb.Size = new System.Drawing.Size(540, 16);
			this.lblBlurb.TabIndex = 32;
			this.lblBlurb.Visible = true;
			// 
            // chkComments
            // 
            this.chkComments.BackColor = System.Drawing.Color.White;
            this.chkComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkComments.Location = new System.Drawing.Point(220, 72);
            this.chkComments.Name = "chkComments";
            this.chkComments.Size = new System.Drawing.Size(166, 20);
            this.chkComments.TabIndex = 33;
            this.chkComments.Text = "Comments";
            // 
            // ActivityGroupDetailBulletsPage
            // 
            this.Controls.Add(this.chkComments);
			this.Controls.Add(this.lblBlurb);
            this.Controls.Add(this.chkBudget);
            this.Controls.Add(this.chkObjectives);
            this.Controls.Add(this.chkDeliverables);
            this.Controls.Add(this.chkShowBrilanixs);
            this.Controls.Add(this.chkKeyIssues);
            this.Controls.Add(this.chkSuccessMetrics);
            this.Name = "ActivityGroupDetailBulletsPage";
            this.Size = new System.Drawing.Size(560, 424);
            this.ResumeLayout(false);

		}
		#endregion

        public override void Initialise(TalraBex.DataModel.UIState.ControlState xiState)
        {
            base.Initialise(xiState);

            // Three kinds of state are accepted: a detail state gives its header state directly,
            // and a timeline state reaches it through its parent.
            if (xiState is ActivityGroupDetailControlState)
            {
                mState = ((ActivityGroupDetailControlState)xiState).HeaderControlState;
            }
            else if (xiState is ActivityGroupDetailTimelineControlState)
            {
                ActivityGroupDetailControlState parent = ((ActivityGroupDetailTimelineControlState)xiState).ParentControlState;
                // If a timeline state has no parent, mState stays null: the boxes stay unchecked
                // and saving changes nothing, as on the view page.
                if (parent != null)
                {
                    mState = parent.HeaderControlState;
                }
            }
            else
            {
                // For any other type, `as` yields null rather than throwing.
                mState = xiState as ActivityGroupDetailHeaderControlState;
            }

            // Localised captions replace the designer's fixed English text, including the
            // Brilanixs box, which has no designer text at all.
            this.Text = StringCache.Instance["BULLETS_PAGE_TITLE"];
            chkBudget.Text = StringCache.Instance["BLT_BUDGET"];
            chkComments.Text = StringCache.Instance["BLT_COMMENTS"];
            chkDeliverables.Text = StringCache.Instance["BLT_DELIVERABLES"];
            chkKeyIssues.Text = StringCache.Instance["BLT_KEY_ISSUES"];
            chkObjectives.Text = StringCache.Instance["BLT_OBJECTIVES"];
            chkSuccessMetrics.Text = StringCache.Instance["BLT_SUCCESS_METRICS"];
            chkShowBrilanixs.Text = StringCache.Instance["BRILANIXS_SHOW"];
            lblBlurb.Text = StringCache.Instance["ACTIVITY_BULLET_HEADINGS_LBL"];
			
			// Styles the blurb label like the other subsection labels of the dialogue.
			FormatSubsectionLabel(lblBlurb);

			// With no state, an empty array is looped over, so all boxes stay clear. Each known
			// bullet type ticks its box, so a type listed twice still ticks once, and types
			// without a box here are ignored.
			foreach (BulletSelectionItem bsi in (mState != null) ? mState.BulletSelection : new BulletSelectionItem[0])
            {
                switch (bsi.BulletType)
                {
                    case eBulletType.BUDGET:
                        chkBudget.Checked = true;
                        break;
                    case eBulletType.COMMENTS:
                        chkComments.Checked = true;
                        break;
                    case eBulletType.DELIVERABLES:
                        chkDeliverables.Checked = true;
                        break;
                    case eBulletType.KEY_ISSUES:
                        chkKeyIssues.Checked = true;
                        break;
                    case eBulletType.OBJECTIVES:
                        chkObjectives.Checked = true;
                        break;
                    case eBulletType.SUCCESS_METRICS:
                        chkSuccessMetrics.Checked = true;
                        break;
                }
            }

            // Short-circuit evaluation keeps this from reading ShowBrilanixs when mState is null.
            chkShowBrilanixs.Checked = (mState != null) && mState.ShowBrilanixs;

            // Handlers are attached only after the boxes are ticked from state, so loading does
            // not report a change through OnChanged.
            chkBudget.CheckedChanged += new EventHandler(CheckChanged);
            chkComments.CheckedChanged += new EventHandler(CheckChanged);
            chkDeliverables.CheckedChanged += new EventHandler(CheckChanged);
            chkKeyIssues.CheckedChanged += new EventHandler(CheckChanged);
            chkObjectives.CheckedChanged += new EventHandler(CheckChanged);
            chkShowBrilanixs.CheckedChanged += new EventHandler(CheckChanged);
            chkSuccessMetrics.CheckedChanged += new EventHandler(CheckChanged);

        }

        public override CommandBase SaveChanges()
        {
            base.SaveChanges();
            CommandBase ret = null;
            // Without a header state there is nothing to update, so no command is built.
            if (mState == null)
            {
                return ret;
            }
            Hashtable props = new Hashtable();

            bool oldDel = false;
            bool oldObj = false;
            bool oldSuc = false;
            bool oldIss = false;
            bool oldBud = false;
            bool oldCom = false;

            // Calculate how many bullets we will have when we're finished
            int newCount = 0;

            // Counts the ticked bullet boxes. The Brilanixs box is left out because it is not a
            // bullet.
            newCount = ((chkDeliverables.Checked) ? 1 : 0) +
                       ((chkObjectives.Checked) ? 1 : 0) +
                       ((chkSuccessMetrics.Checked) ? 1 : 0) +
                       ((chkKeyIssues.Checked) ? 1 : 0) +
                       ((chkComments.Checked) ? 1 : 0) +
                       ((chkBudget.Checked) ? 1 : 0);


            // Records which bullet types the stored selection already holds, so the ticked set can
            // be compared with it.
            foreach (BulletSelectionItem bsi in mState.BulletSelection)
            {
                switch (bsi.BulletType)
                {
                    case eBulletType.DELIVERABLES:
                        oldDel = true;
                        break;
                    case eBulletType.COMMENTS:
                        oldCom = true;
                        break;
                    case eBulletType.OBJECTIVES:
                        oldObj = true;
                        break;
                    case eBulletType.SUCCESS_METRICS:
                        oldSuc = true;
                        break;
                    case eBulletType.KEY_ISSUES:
                        oldIss = true;
                        break;
                    case eBulletType.BUDGET:
                        oldBud = true;
                        break;
                }
            }

            // ratio to apply to new bullets
            float newBulletSize = (newCount > 0) ? (1f / ((float)newCount)) : 1f;

            // The selection is rebuilt only when the ticked set differs from the stored set. When
            // it is rebuilt, every bullet gets the same share of newBulletSize. For example, three
            // ticked boxes give 1/3 each, so any sizes stored earlier are replaced; if the set is
            // unchanged, those stored sizes are kept.
            if (chkDeliverables.Checked != oldDel ||
                chkObjectives.Checked != oldObj ||
                chkSuccessMetrics.Checked != oldSuc ||
                chkKeyIssues.Checked != oldIss ||
                chkComments.Checked != oldCom ||
                chkBudget.Checked != oldBud)
            {
                // Bullets are added in a fixed order (objectives, deliverables, success metrics,
                // key issues, budget, comments), whatever order the old selection or the ticking
                // had.
                ArrayList bullets = new ArrayList();
                if (chkObjectives.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.OBJECTIVES, newBulletSize));
                }
                if (chkDeliverables.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.DELIVERABLES, newBulletSize));
                }
                if (chkSuccessMetrics.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.SUCCESS_METRICS, newBulletSize));
                }
                if (chkKeyIssues.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.KEY_ISSUES, newBulletSize));
                }
                if (chkBudget.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.BUDGET, newBulletSize));
                }
                if (chkComments.Checked)
                {
                    bullets.Add(new BulletSelectionItem(eBulletType.COMMENTS, newBulletSize));
                }
                // The property key is found by reflection on its name, so renaming
                // BulletSelection, HeightRatio, OldBulletHeightRatio or ShowBrilanixs on the state
                // class breaks this lookup.
                props.Add(typeof(ActivityGroupDetailHeaderControlState).GetProperty("BulletSelection"), bullets.ToArray(typeof(BulletSelectionItem)));

                // Clearing every bullet saves the current height ratio and sets the live ratio to
                // 0. For example, a HeightRatio of 0.4 becomes OldBulletHeightRatio 0.4 and
                // HeightRatio 0.
                if (bullets.Count == 0)
                {
                    props.Add(typeof(ActivityGroupDetailHeaderControlState).GetProperty("OldBulletHeightRatio"), mState.HeightRatio);
                    props.Add(typeof(ActivityGroupDetailHeaderControlState).GetProperty("HeightRatio"), 0f);
                }
                else if (mState.HeightRatio == 0)
                {
                    // Ticking bullets again while the ratio is 0 restores the saved value. In the
                    // example above, HeightRatio returns to 0.4.
                    props.Add(typeof(ActivityGroupDetailHeaderControlState).GetProperty("HeightRatio"), mState.OldBulletHeightRatio);
                }
            }

            // The Brilanixs flag is compared on its own, so it can change without the bullet
            // selection being rebuilt.
            if (mState.ShowBrilanixs != chkShowBrilanixs.Checked)
            {
                props.Add(typeof(ActivityGroupDetailHeaderControlState).GetProperty("ShowBrilanixs"), chkShowBrilanixs.Checked);
            }

            // One command carries all changed properties at once. When none changed, null is
            // returned so the caller has nothing to run.
            if (props.Count > 0)
            {
                ret = new UpdateCommand(mState, props);
            }
            return ret;
        }

        /// <summary>
        /// Shared by all seven boxes; any tick or untick tells the dialogue the page has changed.
        /// </summary>
        private void CheckChanged(object sender, EventArgs e)
        {
            this.OnChanged();
        }
	}
}
