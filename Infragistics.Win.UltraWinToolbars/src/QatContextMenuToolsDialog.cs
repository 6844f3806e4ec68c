/*
 * Hosts a tools editor that moves tools from the manager's Tools collection into the Ribbon quick
 * access toolbar's ContextMenuTools collection, with OK and Cancel buttons that set the form's
 * DialogResult. The constructor builds the controls, localizes their texts, then wires the
 * editor's source and destination collections. The editor's FilterSourceTool event drops tools
 * that cannot go on the quick access toolbar or are already in the context menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars.Design;

using Infragistics.Win.Layout;


namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Dialog used to display the <see cref="QuickAccessToolbar.ContextMenuTools"/> collection for the <see cref="UltraToolbarsManager.Ribbon"/>
    /// and the <see cref="UltraToolbarsManager.Tools"/> collection
    /// </summary>
    internal class QatContextMenuToolsDialog : System.Windows.Forms.Form
    {
        #region Private Vars
        private Infragistics.Win.UltraWinToolbars.Design.ToolsEditorControl toolsCollectionEditor;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraGridBagLayoutManager ultraGridBagLayoutManager1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.ComponentModel.IContainer components;

        private UltraToolbarsManager manager;
        #endregion //Private Vars

        #region Constructor
        internal QatContextMenuToolsDialog(UltraToolbarsManager manager )
        {
            // The controls must exist before the localized texts overwrite the literal texts
            // assigned here, so the string step comes second.
            this.InitializeComponent();
            this.InitializeDialogStrings();

            this.manager = manager;

            // Remove the tool from the source tools collection that the editor uses
            // as the SourceTools when adding entries.
            this.toolsCollectionEditor.HideSourceToolOnDestinationAdd = true;

            this.toolsCollectionEditor.SourceTools = manager.Tools;
            this.toolsCollectionEditor.DestinationTools = manager.Ribbon.QuickAccessToolbar.ContextMenuTools;
        } 
        #endregion //Constructor		

        #region Dispose
        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
			// The components container owns the grid-bag layout manager, so disposing it releases
			// that manager too.
			if (disposing)
			{
				if ( this.components != null )
					this.components.Dispose();
			}
			base.Dispose(disposing);
        }
        #endregion //Dispose

		#region InitializeComponent
        /// <summary>
        /// The grid-bag layout puts the editor alone in row 0 across three columns, filling and
        /// taking all extra height; row 1 holds the zero-size label in column 0 with all extra
        /// width, which pushes OK and Cancel into columns 1 and 2 at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint3 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint4 = new Infragistics.Win.Layout.GridBagConstraint();
			this.toolsCollectionEditor = new Infragistics.Win.UltraWinToolbars.Design.ToolsEditorControl();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.ultraGridBagLayoutManager1 = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolsCollectionEditor
			// 
			gridBagConstraint1.Fill = Infragistics.Win.Layout.FillType.Both;
			gridBagConstraint1.OriginX = 0;
			gridBagConstraint1.OriginY = 0;
			gridBagConstraint1.SpanX = 3;
			gridBagConstraint1.WeightY = 1F;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.toolsCollectionEditor, gridBagConstraint1);
			this.toolsCollectionEditor.Location = new System.Drawing.Point(5, 5);
			this.toolsCollectionEditor.Name = "toolsCollectionEditor";
			this.ultraGridBagLayoutManager1.SetPreferredSize(this.toolsCollectionEditor, new System.Drawing.Size(100, 100));
			this.toolsCollectionEditor.Size = new System.Drawing.Size(486, 194);
			this.toolsCollectionEditor.TabIndex = 0;
			this.toolsCollectionEditor.FilterSourceTool += new Infragistics.Win.UltraWinToolbars.Design.FilterToolEventHandler(this.toolsCollectionEditor_FilterSourceTool);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			gridBagConstraint2.Anchor = Infragistics.Win.Layout.AnchorType.NorthEast;
			gridBagConstraint2.Insets.Right = 2;
			gridBagConstraint2.Insets.Top = 3;
			gridBagConstraint2.OriginX = 1;
			gridBagConstraint2.OriginY = 1;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.btnOK, gridBagConstraint2);
			this.btnOK.Location = new System.Drawing.Point(337, 202);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			gridBagConstraint3.Anchor = Infragistics.Win.Layout.AnchorType.NorthEast;
			gridBagConstraint3.Insets.Right = 2;
			gridBagConstraint3.Insets.Top = 3;
			gridBagConstraint3.OriginX = 2;
			gridBagConstraint3.OriginY = 1;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.btnCancel, gridBagConstraint3);
			this.btnCancel.Location = new System.Drawing.Point(414, 202);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// ultraGridBagLayoutManager1
			// 
			this.ultraGridBagLayoutManager1.ContainerControl = this;
			this.ultraGridBagLayoutManager1.ExpandToFitHeight = true;
			this.ultraGridBagLayoutManager1.ExpandToFitWidth = true;
			this.ultraGridBagLayoutManager1.Margins.Bottom = 5;
			this.ultraGridBagLayoutManager1.Margins.Left = 5;
			this.ultraGridBagLayoutManager1.Margins.Right = 5;
			this.ultraGridBagLayoutManager1.Margins.Top = 5;
			// 
			// ultraLabel1
			// 
			gridBagConstraint4.OriginX = 0;
			gridBagConstraint4.OriginY = 1;
			gridBagConstraint4.WeightX = 1F;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.ultraLabel1, gridBagConstraint4);
			this.ultraLabel1.Location = new System.Drawing.Point(171, 212);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraGridBagLayoutManager1.SetPreferredSize(this.ultraLabel1, new System.Drawing.Size(0, 0));
			this.ultraLabel1.Size = new System.Drawing.Size(0, 0);
			this.ultraLabel1.TabIndex = 2;
			this.ultraLabel1.Text = ".";
			// 
			// ContextMenuToolsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 230);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ultraLabel1,
																		  this.btnOK,
																		  this.toolsCollectionEditor,
																		  this.btnCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContextMenuToolsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "QuickAccessToolbar ContextMenu Tools";
			((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion //InitializeComponent

		#region InitializeDialogStrings

        private void InitializeDialogStrings()
        {
            this.btnOK.Text = SR.GetString("QatContextMenuTools_OK");
            this.btnCancel.Text = SR.GetString("QatContextMenuTools_Cancel");

            this.Text = SR.GetString("QatContextMenuTools_Caption");
        }
        #endregion //InitializeDialogStrings

		#region toolsCollectionEditor_FilterSourceTool

		private void toolsCollectionEditor_FilterSourceTool(object sender, Infragistics.Win.UltraWinToolbars.Design.FilterToolEventArgs e)
		{
			// Only allow tools that can be added to the Qat
			if (!e.Tool.CanAddToQuickAccessToolbar)
			{
				e.IncludeTool = false;
				return;
			}

            // A key already present in the context menu collection hides the tool, so it is not
            // offered again.
            if ( this.manager.Ribbon.QuickAccessToolbar.ContextMenuTools.IndexOf(e.Tool.Key) >= 0 )
				e.IncludeTool = false;
		}
		#endregion //toolsCollectionEditor_FilterSourceTool
	}
}
