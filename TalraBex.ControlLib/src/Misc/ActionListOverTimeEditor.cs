/*
 * Pops up a grid editor for one event's action list at a given width and reports the edits through
 * a callback. The constructor binds the grid to a single assignment for the event in action-list
 * view and applies any shared saved grid state. After that, the popup's height follows the grid
 * and its width is pushed down to the grid. mCommit decides what is reported: the tick button sets
 * it, while the close button or opening outside the Gantt chart view clears it. SaveChanges then
 * sends either the grid's update commands or an empty array.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Events;
using TalraBex.Controller;
using TalraBex.DataModel.UIState;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Pagination;
namespace TalraBex.ControlLib.Misc
{
	public class ActionListOverTimeEditor : TalraBex.ControlLib.Misc.AutohidePopup
	{
		private System.ComponentModel.Container components = null;
		private TalraBex.ControlLib.Grid.ActionListOverTimeEditorGrid mGrid;
		
		/// <summary>
		/// Static, so it is shared by all editor instances; it is set when any editor is activated.
		/// </summary>
		private static bool			  mDetailsActive = false;
		public delegate void EditBarCallBack(ControlChangedEventArgs[] xiArgs);
		EditBarCallBack mCallBack;

		private bool mCommit = true;

		public ActionListOverTimeEditor(IEventRO xiEvent, int xiWidth, EditBarCallBack xiCallBack)
		{			
			InitializeComponent();
			mGrid = new ActionListOverTimeEditorGrid();
			// The assignment has no control state, handlers or parent event sources, so its
			// constructor hooks nothing extra; height is 0, grid header height 10 and height ratio
			// 0.
			GridControlItemAssignment assignment = new GridControlItemAssignment(xiEvent, eViewType.ActionListView, null, 0, false, null, null, null, null, null, 0, 10, 0);

			FilterableCollection filterableCollection = new FilterableCollection();
			filterableCollection.Add(assignment);
			this.Width = xiWidth;
			mGrid.Width = this.Width;
			// Shared grid state, when present, is applied before binding.
			if (ActionListOverTimeEditorGrid.State != null)
			{				
				mGrid.UpdateControlState(ActionListOverTimeEditorGrid.State);
			}
			
			// Subscribed before binding and row sizing, so any height change they cause reaches
			// mGrid_Resize.
			mGrid.Resize += new EventHandler(mGrid_Resize);
			mGrid.BindData(filterableCollection);
			mGrid.SetRowHeightFromSizingGrid();
			mCallBack = xiCallBack;
			this.TransparencyKey = Color.Purple;
			System.Reflection.Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			// The tick image is read from a resource embedded in this assembly.
			this.picSave.Image = new System.Drawing.Bitmap(thisExe.GetManifestResourceStream("TalraBex.ControlLib.Misc.TickIcon.jpg"));
						
			this.Controls.Add(mGrid);
			mGrid.Refresh();

			this.Owner = ApplicationStateManager.Instance.MainForm;			
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// mGrid is still null when InitializeComponent sets the client size during
			// construction, hence the null check; the grid is only resynced when the widths
			// differ.
			if (mGrid != null && mGrid.Width != this.Width)
			{
				mGrid.Width = this.Width;
				if (ActionListOverTimeEditorGrid.State != null)
				{				
					mGrid.UpdateControlState(ActionListOverTimeEditorGrid.State);
				}				
			}

		}

		public static bool DetailsActive
		{
			get {return mDetailsActive;}
		}
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			mDetailsActive = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Opened outside the Gantt chart view, the popup closes at once and skips base.OnLoad,
			// with mCommit cleared so no commands are passed on.
			if (ApplicationStateManager.Instance.ActiveView != eViewType.GanttChartView)
			{
				mCommit = false;
				this.Close();
				return;
			}
			base.OnLoad (e);
		}
		protected override void picClose_Click(object sender, EventArgs e)
		{
			// Cleared before the shared close path, so SaveChanges sends an empty array if that
			// path reaches it.
			mCommit = false;
			base.picClose_Click (sender, e);
			this.mGrid.Focus();
		}

		private void picSave_Click(object sender, EventArgs e)
		{
			// The main form is reactivated and grid editing is ended before the shared close path
			// runs, with mCommit set.
			ApplicationStateManager.Instance.MainForm.Activate();
			mCommit = true;
			mGrid.ExitEditMode();
			base.picClose_Click (sender, e);
			this.mGrid.Focus();
		}

		protected override void OnDeactivate(EventArgs e)
		{
			// While the grid does not leave edit mode, base deactivation handling is skipped.
			if(mGrid.ExitEditMode() == true)
			{
				base.OnDeactivate(e);		
				this.mGrid.Focus();
			}
		}

		protected override void SaveChanges()
		{
			ControlChangedEventArgs[] args;
			args = mGrid.GetUpdateCommand();
			// Commands are passed only when there are some and mCommit is set; otherwise the
			// callback still runs, with an empty array, so each call invokes it once.
			if(args != null && args.Length > 0 && mCommit == true)
			{
				ApplicationStateManager.Instance.MainForm.Activate();										
				mCallBack.Invoke(args);				
			}
			else
			{
				ApplicationStateManager.Instance.MainForm.Activate();
				mCallBack.Invoke(new ControlChangedEventArgs[0]);
			}
		}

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
			// mGrid is disposed whether or not disposing is true.
			mGrid.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// picSave
			// 
			this.picSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picSave.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSave.Location = new System.Drawing.Point(639, 1);
			this.picSave.Name = "picSave";
			this.picSave.Click += new System.EventHandler(this.picSave_Click);
			// 
			// btnExit
			// 
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(3, 3);
			// 
			// picClose
			// 
			this.picClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picClose.BackColor = System.Drawing.Color.Transparent;
			this.picClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picClose.Location = new System.Drawing.Point(658, 1);
			this.picClose.Name = "picClose";
			// 
			// ActionListOverTimeEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(678, 50);
			this.Name = "ActionListOverTimeEditor";
			this.ResumeLayout(false);

		}
		#endregion

		private void mGrid_Resize(object sender, EventArgs e)
		{
			this.Height = this.mGrid.Height;
		}
	}
}
