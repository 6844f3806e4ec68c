using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format page choosing which of a grid's columns are shown. Columns excluded from the column
	/// chooser are not listed; columns disabled in it are listed but cannot be changed.
	/// </summary>
	public class GridControlFormatColumnChooserPage : ControlFormatDialoguePageBase
	{
		private Label lblCaption;
		private CheckedListBox lstColumns;
		private GridControlState mState;
		private bool mLoading = false;

		/// <summary>
		/// One listed column: its layout data and its title.
		/// </summary>
		private class ColumnItem
		{
			public GridControlState.ColumnLayoutData Column;

			public ColumnItem(GridControlState.ColumnLayoutData xiColumn)
			{
				Column = xiColumn;
			}

			public override string ToString()
			{
				return GridControlState.ColumnTitle(Column.ColumnName);
			}
		}

		public GridControlFormatColumnChooserPage() : base()
		{
			InitializeComponent();
			lblCaption.Text = StringCache.Instance[Tags.DIALOGUE_AGD_COLUMNSTAB];
			DialoguePageBase.FormatSubsectionLabel(lblCaption);
		}

		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatColumnChooserPage.Initialise(xiState)-->");
			base.Initialise(xiState);

			mLoading = true;
			lstColumns.Items.Clear();
			mState = xiState as GridControlState;
			if (mState != null && mState.Columns != null)
			{
				foreach (GridControlState.ColumnLayoutData lColumn in mState.Columns)
				{
					if (!lColumn.ExcludeFromColumnChooser)
					{
						lstColumns.Items.Add(new ColumnItem(lColumn), lColumn.Visible);
					}
				}
			}
			mLoading = false;
			Dirty = false;

			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatColumnChooserPage.Initialise(xiState)<--");
		}

		/// <summary>
		/// An UpdateCommand giving the grid state a copy of its columns with the visibility chosen
		/// here, or null when no column changed.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			if (mState == null || mState.Columns == null)
			{
				return null;
			}

			Hashtable lChosen = new Hashtable();
			for (int i = 0; i < lstColumns.Items.Count; i++)
			{
				lChosen[((ColumnItem)lstColumns.Items[i]).Column] = lstColumns.GetItemChecked(i);
			}

			bool lChanged = false;
			GridControlState.ColumnLayoutData[] lColumns = new GridControlState.ColumnLayoutData[mState.Columns.Length];
			for (int i = 0; i < lColumns.Length; i++)
			{
				GridControlState.ColumnLayoutData lOld = mState.Columns[i];
				lColumns[i] = new GridControlState.ColumnLayoutData(lOld);
				if (lChosen.ContainsKey(lOld) && (bool)lChosen[lOld] != lOld.Visible)
				{
					lColumns[i].Visible = (bool)lChosen[lOld];
					lChanged = true;
				}
			}
			if (!lChanged)
			{
				return null;
			}

			ListDictionary lDefinitions = new ListDictionary();
			lDefinitions.Add(typeof(GridControlState).GetProperty(nameof(GridControlState.Columns)), lColumns);
			return new UpdateCommand(mState, lDefinitions);
		}

		private void lstColumns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (mLoading)
			{
				return;
			}
			if (((ColumnItem)lstColumns.Items[e.Index]).Column.DisableInColumnChooser)
			{
				e.NewValue = e.CurrentValue;
				return;
			}
			OnChanged();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.lstColumns = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(424, 20);
			this.lblCaption.TabIndex = 0;
			// 
			// lstColumns
			// 
			this.lstColumns.CheckOnClick = true;
			this.lstColumns.IntegralHeight = false;
			this.lstColumns.Location = new System.Drawing.Point(8, 28);
			this.lstColumns.Name = "lstColumns";
			this.lstColumns.Size = new System.Drawing.Size(408, 220);
			this.lstColumns.TabIndex = 1;
			this.lstColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstColumns_ItemCheck);
			// 
			// GridControlFormatColumnChooserPage
			// 
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lstColumns);
			this.Name = "GridControlFormatColumnChooserPage";
			this.Size = new System.Drawing.Size(424, 256);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
