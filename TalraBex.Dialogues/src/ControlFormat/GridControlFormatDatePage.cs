using System;
using System.Collections.Specialized;

using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format page for the date format of a grid's date columns.
	/// </summary>
	public class GridControlFormatDatePage : ControlFormatDialoguePageBase
	{
		private DateFormatControl usrDateFormat;
		private GridControlState mState;

		public GridControlFormatDatePage() : base()
		{
			InitializeComponent();
		}

		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatDatePage.Initialise(xiState)-->");
			base.Initialise(xiState);

			mState = xiState as GridControlState;
			if (mState != null)
			{
				usrDateFormat.SelectedFormat = mState.DateFormat;
			}
			Dirty = false;

			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatDatePage.Initialise(xiState)<--");
		}

		/// <summary>
		/// An UpdateCommand on the grid state's DateFormat, or null when it is unchanged.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			TalraBexDateFormat lFormat = usrDateFormat.SelectedFormat;
			if (mState == null || lFormat == null || lFormat.Equals(mState.DateFormat))
			{
				return null;
			}
			ListDictionary lDefinitions = new ListDictionary();
			lDefinitions.Add(typeof(GridControlState).GetProperty(nameof(GridControlState.DateFormat)), lFormat);
			return new UpdateCommand(mState, lDefinitions);
		}

		private void usrDateFormat_FormatChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.usrDateFormat = new DateFormatControl();
			this.SuspendLayout();
			// 
			// usrDateFormat
			// 
			this.usrDateFormat.Consumer = eDateFormatConsumer.Grid;
			this.usrDateFormat.Location = new System.Drawing.Point(0, 0);
			this.usrDateFormat.Name = "usrDateFormat";
			this.usrDateFormat.Size = new System.Drawing.Size(424, 256);
			this.usrDateFormat.TabIndex = 0;
			this.usrDateFormat.FormatChanged += new System.EventHandler(this.usrDateFormat_FormatChanged);
			// 
			// GridControlFormatDatePage
			// 
			this.Controls.Add(this.usrDateFormat);
			this.Name = "GridControlFormatDatePage";
			this.Size = new System.Drawing.Size(424, 256);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
