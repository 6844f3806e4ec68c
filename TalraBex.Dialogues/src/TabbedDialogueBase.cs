/*
 * Shows a settings dialogue with a tree of sections and items on the left and one page at a time
 * on the right. Subclasses build the tree with AddTabSection and AddTabItem and attach pages with
 * RegisterControl, using the same key for a tree item, its page and its title. Selecting a keyed
 * node looks up the title and page by that key and shows them. Validation and saving walk every
 * registered control recursively: DialoguePageBase instances are leaves and any other control is
 * treated as a container. Commands from dirty pages are gathered into one CommandGroup and
 * executed through CommandManager. A page's Changed event enables Apply unless Initialising is
 * set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.Commands;

namespace TalraBex.Dialogues
{

	public class TabbedDialogueBase : TalraBex.Dialogues.DialogueBase
	{
		/// <summary>
		/// Maps each key passed to RegisterControl to its page. The keys are shared with mTitleHash
		/// and with the tree node keys.
		/// </summary>
		protected Hashtable mControlHash = new Hashtable();
		private Hashtable mTitleHash = new Hashtable();
		protected System.Windows.Forms.TabControl stripPages;
		private System.Windows.Forms.Panel pnlPage;
		private System.Windows.Forms.Panel pnlPageBorder;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Page now shown. ShowControl compares against it so that reselecting the same page does
		/// nothing.
		/// </summary>
		private UserControl mCurrentControl = null;
		private Label lblTitle;
		private Infragistics.Win.UltraWinTree.UltraTree usrTabBar;
		protected System.Windows.Forms.Button cmdApply;
		/// <summary>
		/// While true, OnChildControlChanged ignores page edits, so filling pages during setup does
		/// not enable Apply.
		/// </summary>
		private bool mInitialising = false;

		public TabbedDialogueBase()
		{
		}

		/// <summary>
		/// Wraps every command from every registered control in one CommandGroup, so they are
		/// executed as a single command. Nothing is executed when no page returns a command.
		/// </summary>
		public override void SaveChanges()
		{
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.SaveChanges");

			ArrayList vCommandList = new ArrayList();

			foreach (Control vControl in mControlHash.Values)
			{
				CommandBase vCommand = SaveChanges(vControl);

				if (vCommand != null)
				{
					vCommandList.Add(vCommand);
				}
			}

			if (vCommandList.Count > 0)
			{
				CommandGroup vTransaction = new CommandGroup(vCommandList);
				CommandManager.Instance.ExecuteCommand(vTransaction);
			}

			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.SaveChanges EXIT");
		}

		/// <summary>
		/// A DialoguePageBase is saved only if Dirty, and Dirty is cleared even when it returns no
		/// command. Other controls recurse into their children, so nested containers yield nested
		/// CommandGroups. Returns null when nothing was collected, which lets callers skip empty
		/// groups.
		/// </summary>
		public CommandBase SaveChanges(Control xiControl)
		{
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.SaveChanges");

			CommandGroup vTransaction = null;

			// non-container user control. We will assume that it conatians some
			// form of appropriate datatype.
			DialoguePageBase vPage = xiControl as DialoguePageBase;

			ArrayList vCommandList = new ArrayList();
			if (vPage != null)
			{
				if (vPage.Dirty)
				{
					CommandBase vCommand = vPage.SaveChanges();
				
					if (vCommand != null)
					{
						vCommandList.Add(vCommand);
					}

					// unset dirty flag
					vPage.Dirty = false;
				}
			}
			else
			{
				// container user control.
				foreach (Control vSubControl in xiControl.Controls)
				{
					CommandBase vCommand = SaveChanges(vSubControl);

					if (vCommand != null)
					{
						vCommandList.Add(vCommand);
					}
				}
			}

			if (vCommandList.Count > 0)
			{
				vTransaction = new CommandGroup(vCommandList);
			}

			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.SaveChanges EXIT");
			return vTransaction;
		}

		/// <summary>
		/// Stops at the first registered control that fails. Returns true when nothing is
		/// registered.
		/// </summary>
		public override bool ValidateDialogue()
		{
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.ValidateDialogue");
			bool retVal = true;

			foreach (Control vControl in mControlHash.Values)
			{
				if (!ValidateDialogue(vControl))
				{
					retVal = false;
					break;
				}
			}
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.ValidateDialogue");
			return retVal;
		}

		protected bool Initialising
		{
			get { return mInitialising; }
			set { mInitialising = value; }
		}

		/// <summary>
		/// Clean pages pass without ValidatePage being called, so only edited pages can block a
		/// save. A container fails at its first failing child.
		/// </summary>
		public bool ValidateDialogue(Control xiControl)
		{
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.ValidateDialogue");
			bool retVal = true;

			// non-container user control. We will assume that it conatians some
			// form of appropriate datatype.
			DialoguePageBase vPage = xiControl as DialoguePageBase;

			if (vPage != null)
			{
				if (vPage.Dirty && !vPage.ValidatePage())
				{
					retVal = false;
				}
			}
			else if (retVal)
			{
				// container user control.
				foreach (Control vSubControl in xiControl.Controls)
				{
					if (!ValidateDialogue(vSubControl))
					{
						retVal = false;
						break;
					}
				}
			}
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.ValidateDialogue EXIT");
			return retVal;
		}

		/// <summary>
		/// Sets DialogResult to OK and does not call the base Close.
		/// </summary>
		public override void Close()
		{
			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.Close");

			// On exit, close tab dialogue cleanly
			DialogResult = DialogResult.OK;

			Trace.Write(eTraceLevel.LOW, "TabbedDialogueBase.Close EXIT");
		}

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override nodeLevelOverride1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.UltraWinTree.Override nodeLevelOverride2 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
			this.stripPages = new System.Windows.Forms.TabControl();
			this.usrTabBar = new Infragistics.Win.UltraWinTree.UltraTree();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.pnlPageBorder = new System.Windows.Forms.Panel();
			this.cmdApply = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.usrTabBar)).BeginInit();
			this.pnlPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(608, 512);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOK.Location = new System.Drawing.Point(520, 512);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			// 
			// stripPages
			// 
			this.stripPages.Location = new System.Drawing.Point(360, 448);
			this.stripPages.Name = "stripPages";
			this.stripPages.SelectedIndex = 0;
			this.stripPages.Size = new System.Drawing.Size(48, 32);
			this.stripPages.TabIndex = 12;
			this.stripPages.Visible = false;
			// 
			// usrTabBar
			// 
			this.usrTabBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			appearance1.FontData.SizeInPoints = 11F;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.usrTabBar.Appearance = appearance1;
			this.usrTabBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.usrTabBar.Indent = 15;
			this.usrTabBar.LeftImagesSize = new System.Drawing.Size(0, 0);
			this.usrTabBar.Location = new System.Drawing.Point(8, 8);
			this.usrTabBar.Name = "usrTabBar";
			this.usrTabBar.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.Dotted;
			this.usrTabBar.Size = new System.Drawing.Size(178, 489);
			nodeLevelOverride1.Multiline = Infragistics.Win.DefaultableBoolean.True;
			nodeLevelOverride1.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
			nodeLevelOverride1.NodeSpacingBefore = 5;
			nodeLevelOverride1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;
			nodeLevelOverride1.MaxLabelWidth = this.usrTabBar.Width - 10;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(64)), ((System.Byte)(0)));
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance2.BorderColor = System.Drawing.Color.White;
			appearance2.ForeColor = System.Drawing.Color.White;
			nodeLevelOverride2.ActiveNodeAppearance = appearance2;
			nodeLevelOverride2.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.EditCell;
			nodeLevelOverride2.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			appearance3.BackColor2 = System.Drawing.Color.Gold;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance3.BackColorDisabled = System.Drawing.Color.White;
			appearance3.BackColorDisabled2 = System.Drawing.Color.White;
			appearance3.FontData.UnderlineAsString = "True";
			appearance3.ForeColor = System.Drawing.Color.Black;
			nodeLevelOverride2.HotTrackingNodeAppearance = appearance3;
			nodeLevelOverride2.Multiline = Infragistics.Win.DefaultableBoolean.True;
			nodeLevelOverride2.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
			nodeLevelOverride2.NodeSpacingAfter = 5;
			nodeLevelOverride2.NodeSpacingBefore = 5;
			nodeLevelOverride2.MaxLabelWidth = this.usrTabBar.Width - 20;
			appearance4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			appearance4.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(64)), ((System.Byte)(0)));
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance4.BorderColor = System.Drawing.Color.White;
			appearance4.ForeColor = System.Drawing.Color.White;
			nodeLevelOverride2.SelectedNodeAppearance = appearance4;
			nodeLevelOverride2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			this.usrTabBar.NodeLevelOverrides.Add(nodeLevelOverride1);
			this.usrTabBar.NodeLevelOverrides.Add(nodeLevelOverride2);
			override1.Multiline = Infragistics.Win.DefaultableBoolean.True;
			override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.CheckOnExpand;
			this.usrTabBar.Override = override1;
			this.usrTabBar.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Vertical;
			this.usrTabBar.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
			this.usrTabBar.ShowLines = false;
			this.usrTabBar.ShowRootLines = false;
			this.usrTabBar.TabIndex = 13;
			this.usrTabBar.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.usrTabBar_AfterSelect);
			// 
			// pnlPage
			// 
			this.pnlPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlPage.BackColor = System.Drawing.Color.White;
			this.pnlPage.Controls.Add(this.lblTitle);
			this.pnlPage.Location = new System.Drawing.Point(195, 9);
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.Size = new System.Drawing.Size(573, 487);
			this.pnlPage.TabIndex = 14;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
			this.lblTitle.Location = new System.Drawing.Point(8, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(562, 24);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title";
			// 
			// pnlPageBorder
			// 
			this.pnlPageBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlPageBorder.BackColor = System.Drawing.SystemColors.Highlight;
			this.pnlPageBorder.Location = new System.Drawing.Point(194, 8);
			this.pnlPageBorder.Name = "pnlPageBorder";
			this.pnlPageBorder.Size = new System.Drawing.Size(575, 489);
			this.pnlPageBorder.TabIndex = 15;
			// 
			// cmdApply
			// 
			this.cmdApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdApply.Location = new System.Drawing.Point(696, 512);
			this.cmdApply.Name = "cmdApply";
			this.cmdApply.TabIndex = 16;
			this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
			// 
			// ControlFormatTabbedDialogueBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(778, 544);
			this.Controls.Add(this.cmdApply);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.usrTabBar);
			this.Controls.Add(this.stripPages);
			this.Controls.Add(this.pnlPageBorder);
			this.Name = "ControlFormatTabbedDialogueBase";
			this.Text = "ControlFormatTabbedDialogueBase";
			this.Load += new System.EventHandler(this.ControlFormatTabbedDialogueBase_Load);
			this.Controls.SetChildIndex(this.pnlPageBorder, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.stripPages, 0);
			this.Controls.SetChildIndex(this.usrTabBar, 0);
			this.Controls.SetChildIndex(this.pnlPage, 0);
			this.Controls.SetChildIndex(this.cmdApply, 0);
			((System.ComponentModel.ISupportInitialize)(this.usrTabBar)).EndInit();
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Section nodes also have keys. Selecting a section with no registered page makes
		/// LookupControl return null, and ShowControl then hides the current page and shows
		/// nothing.
		/// </summary>
		private void usrTabBar_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// if a node with a key has been selected then show its page
			if (e.NewSelections.Count > 0
				&& e.NewSelections[0].Key != null)
			{
				usrTabBar.ActiveNode = e.NewSelections[0];
				SetTitle(LookupTitle(e.NewSelections[0].Key));
				ShowControl(LookupControl(e.NewSelections[0].Key));
			}
		}

		/// <summary>
		/// SetTitle must run before this, because SizeTitle measures the new title text. The new
		/// page is placed directly under the title at the title's width.
		/// </summary>
		private void ShowControl(UserControl xiControl)
		{
			// if its the same as that currently visible, ignore action
			if (xiControl == mCurrentControl)
			{
				return;
			}

			this.SuspendLayout();

			// hide existing control
			if (mCurrentControl != null)
			{
				mCurrentControl.Hide();
			}

			mCurrentControl = xiControl;

			SizeTitle();

			// show new control
			if (xiControl != null)
			{
				xiControl.Show();
				xiControl.Top = lblTitle.Bottom;
				xiControl.Left = lblTitle.Left;
				xiControl.Width = lblTitle.Width;
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// Height is measured with wrapping at the label width. A measured 19.6 is truncated to 19,
		/// giving a label height of 27.
		/// </summary>
		void SizeTitle()
		{
			using (Graphics vGraph = this.CreateGraphics())
			{
				int height = (int)vGraph.MeasureString(lblTitle.Text, lblTitle.Font, lblTitle.Width).Height;
				lblTitle.Height = height + 8;
			}
		}

		/// <summary>
		/// Returns null for an unknown key.
		/// </summary>
		private string LookupTitle(string xiKey)
		{
			return this.mTitleHash[xiKey] as string;
		}

		private void SetTitle(string xiTitle)
		{
			lblTitle.Text = (xiTitle == null ? "" : xiTitle );
		}

		private UserControl LookupControl(string xiKey)
		{
			return mControlHash[xiKey] as UserControl;
		}

		/// <summary>
		/// Sections are root nodes. AddTabItem finds them by this key, so a section must be added
		/// before its items.
		/// </summary>
		protected void AddTabSection(string xiKey, string xiName)
		{
			usrTabBar.Nodes.Add(xiKey, xiName);
		}

		/// <summary>
		/// Searches only the items under each section. The break leaves only the inner loop, and
		/// any exception is swallowed.
		/// </summary>
		protected void SetDefaultTab(string xiKey)
		{
			foreach (UltraTreeNode vSectionNode in usrTabBar.Nodes)
			{
				try
				{
					foreach (UltraTreeNode vItemNode in vSectionNode.Nodes)
					{
						if (vItemNode.Key == xiKey)
						{
							vItemNode.Selected = true;
							break;
						}
					}
				}
				catch (Exception) {}
			}
		}

		protected void AddTabItem(string xiKey, string xiSectionKey, string xiName)
		{
			AddTabItem(xiKey, xiSectionKey, xiName, true);
		}

		/// <summary>
		/// If no section has xiSectionKey, the item is silently not added.
		/// </summary>
		protected void AddTabItem(string xiKey, string xiSectionKey, string xiName, bool xiEnabled)
		{
			UltraTreeNode vSectionNode = usrTabBar.Nodes[xiSectionKey];
			if (vSectionNode != null)
			{
				UltraTreeNode vItem = vSectionNode.Nodes.Add(xiKey, xiName);

				vItem.Enabled = xiEnabled;
			}
		}

		/// <summary>
		/// The key must match a tree item key for selecting that item to show this page. The page
		/// is parented to pnlPage, and its Changed event is hooked up for Apply.
		/// </summary>
		protected void RegisterControl(string xiKey, DialoguePageBase xiControl, string xiTitle)
		{
			this.mControlHash[xiKey] = xiControl;
			this.mTitleHash[xiKey] = xiTitle;

			this.pnlPage.Controls.Add(xiControl);

			xiControl.Changed += new EventHandler(OnChildControlChanged);
		}

		/// <summary>
		/// Changes the Cancel button text to Cancel while there are unapplied edits.
		/// </summary>
		protected void OnChildControlChanged(object xiSender, EventArgs xiArgs)
		{
			if (!Initialising)
			{
				btnCancel.Text = StringCache.Instance[StringCache.CANCEL];
				cmdApply.Enabled = true;
			}
		}

		/// <summary>
		/// Expands all sections so their items are visible. The dialogue starts with Close text
		/// because nothing has been changed yet.
		/// </summary>
		private void ControlFormatTabbedDialogueBase_Load(object sender, System.EventArgs e)
		{
			usrTabBar.ExpandAll();

			btnCancel.Text = StringCache.Instance[StringCache.CLOSE];
		}

		/// <summary>
		/// The button is reset to Close and Apply is disabled whatever the validation result, and
		/// nothing is saved if validation fails.
		/// </summary>
		private void cmdApply_Click(object sender, System.EventArgs e)
		{
			if (ValidateDialogue())
			{
				SaveChanges();
			}

			btnCancel.Text = StringCache.Instance[StringCache.CLOSE];
			cmdApply.Enabled = false;
		}
	}
}
