/*
 * Edits the date format and date prefix used by the two timescale header rows of the
 * action-list-over-time control, one for the one-week scale and one for the four-week scale, each
 * through its own DateFormatControl. Initialise copies the four values from the control state into
 * the two controls, and a FormatChanged event from either control raises OnChanged. SaveChanges
 * compares the controls' selections with the state and returns an UpdateCommand holding only the
 * changed, non-null values, or null when nothing differs. Two hashtables hold a current format and
 * prefix per consumer, written through SetCurrentFormat and SetCurrentPrefix.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using TalraBex.Common;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for ActionListOverTimeTimescaleDateFormatPage.
	/// </summary>
	public class ActionListOverTimeTimescaleDateFormatPage : ControlFormat.ControlFormatDialoguePageBase
	{
		#region Private Members

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Placed at the top of the page under lblWeekLabel; loads and saves the Timescale4Week
		/// format and prefix.
		/// </summary>
		private DateFormatControl usrFourWeekDateFormat;
		/// <summary>
		/// Placed lower on the page under lblDayLabel; loads and saves the Timescale1Week format
		/// and prefix.
		/// </summary>
		private DateFormatControl usrDayDateFormat;
		private System.Windows.Forms.Label lblDayLabel;
		private System.Windows.Forms.Label lblWeekLabel;
		/// <summary>
		/// Set by Initialise and read by SaveChanges, so Initialise must run before any save.
		/// </summary>
		private TalraBex.DataModel.UIState.ActionListOverTimeControlState mState;
		/// <summary>
		/// Keyed by eDateFormatConsumer; a value is overwritten in place when its key is already
		/// present.
		/// </summary>
		private Hashtable mCurrentFormats = new Hashtable();
		private Hashtable mCurrentPrefixes = new Hashtable();

		#endregion

		public ActionListOverTimeTimescaleDateFormatPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent, so these consumer values replace the ones the
			// designer code gave both controls.
			usrDayDateFormat.Consumer = eDateFormatConsumer.TIMESCALE_0;
			usrFourWeekDateFormat.Consumer = eDateFormatConsumer.TIMESCALE_1;

			lblDayLabel.Text = TalraBex.Language.StringCache.Instance[ "$$DialoguesActionListOverTime_Timescale1_Week_Label" ];
			lblWeekLabel.Text = TalraBex.Language.StringCache.Instance[ "$$DialoguesActionListOverTime_Timescale4_Week_Label" ];

			DialoguePageBase.FormatSubsectionLabel( lblDayLabel );
			DialoguePageBase.FormatSubsectionLabel( lblWeekLabel );
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActionListOverTimeTimescaleDateFormatPage));
			this.usrFourWeekDateFormat = new DateFormatControl();
			this.usrDayDateFormat = new DateFormatControl();
			this.lblDayLabel = new System.Windows.Forms.Label();
			this.lblWeekLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// usrFourWeekDateFormat
			// 
			usrFourWeekDateFormat.Consumer = eDateFormatConsumer.ACTION_LIST_OVER_TIME_TIMESCALE_0;
			this.usrFourWeekDateFormat.Location = new System.Drawing.Point(8, 24);
			this.usrFourWeekDateFormat.Name = "usrFourWeekDateFormat";
			this.usrFourWeekDateFormat.SelectedFormat = null;
			this.usrFourWeekDateFormat.Size = new System.Drawing.Size(512, 176);
			this.usrFourWeekDateFormat.TabIndex = 12;
			this.usrFourWeekDateFormat.FormatChanged += new System.EventHandler(this.usrDateFormat_FormatChanged);
			// 
			// usrDayDateFormat
			// 
			usrDayDateFormat.Consumer = eDateFormatConsumer.ACTION_LIST_OVER_TIME_TIMESCALE_0;
			this.usrDayDateFormat.Location = new System.Drawing.Point(8, 240);
			this.usrDayDateFormat.Name = "usrDayDateFormat";
			this.usrDayDateFormat.SelectedFormat = null;
			this.usrDayDateFormat.Size = new System.Drawing.Size(512, 184);
			this.usrDayDateFormat.TabIndex = 13;
			this.usrDayDateFormat.FormatChanged += new System.EventHandler(this.usrDateFormat_FormatChanged);
			// 
			// lblDayLabel
			// 
			this.lblDayLabel.Location = new System.Drawing.Point(8, 216);
			this.lblDayLabel.Name = "lblDayLabel";
			this.lblDayLabel.Size = new System.Drawing.Size(528, 16);
			this.lblDayLabel.TabIndex = 14;
			this.lblDayLabel.Text = "$$LabelTest";
			// 
			// lblWeekLabel
			// 
			this.lblWeekLabel.Location = new System.Drawing.Point(8, 0);
			this.lblWeekLabel.Name = "lblWeekLabel";
			this.lblWeekLabel.Size = new System.Drawing.Size(528, 16);
			this.lblWeekLabel.TabIndex = 15;
			this.lblWeekLabel.Text = "$$LabelTest";
			// 
			// ActionListOverTimeTimescaleDateFormatPage
			// 
			this.Controls.Add(this.lblWeekLabel);
			this.Controls.Add(this.lblDayLabel);
			this.Controls.Add(this.usrDayDateFormat);
			this.Controls.Add(this.usrFourWeekDateFormat);
			this.Name = "ActionListOverTimeTimescaleDateFormatPage";
			this.Size = new System.Drawing.Size(560, 496);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides

		public override TalraBex.Commands.CommandBase SaveChanges()
		{
			base.SaveChanges();
			TalraBex.Commands.CommandBase lReturn = null;
			System.Collections.Specialized.ListDictionary lUpdates = new System.Collections.Specialized.ListDictionary();
			TalraBexDateFormat lFormat = usrDayDateFormat.SelectedFormat;
			// Only a non-null selection that differs from the state value by the != operator is
			// queued, and a null selection leaves the state value unchanged.
			if(lFormat != null && lFormat != mState.Timescale1WeekDateFormat )
			{
				// Keys are PropertyInfo objects looked up by name and are passed with the new
				// values to UpdateCommand; a misspelt name would give a null key, which
				// ListDictionary.Add rejects.
				lUpdates.Add( typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "Timescale1WeekDateFormat" ), lFormat );
			}
			DatePrefix lPrefix = usrDayDateFormat.SelectedPrefix;
			if(lPrefix != null && lPrefix != mState.Timescale1WeekDatePrefix )
			{
				lUpdates.Add( typeof(TalraBex.DataModel.UIState.ActionListOverTimeControlState).GetProperty("Timescale1WeekDatePrefix"), lPrefix);
			}

			lFormat = usrFourWeekDateFormat.SelectedFormat;
			if(lFormat != null && lFormat != mState.Timescale4WeekDateFormat )
			{
				lUpdates.Add( typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "Timescale4WeekDateFormat" ), lFormat );
			}
			lPrefix = usrFourWeekDateFormat.SelectedPrefix;
			if(lPrefix != null && lPrefix != mState.Timescale4WeekDatePrefix )
			{
				lUpdates.Add( typeof(TalraBex.DataModel.UIState.ActionListOverTimeControlState).GetProperty("Timescale4WeekDatePrefix"), lPrefix);
			}


			// With no differences the method returns null rather than an empty command.
			if( lUpdates.Count > 0 )
			{
				lReturn = new TalraBex.Commands.UpdateCommand( mState, lUpdates );
			}

			// Both controls are reset and their example text refreshed whether or not a command
			// was built.
			usrDayDateFormat.ResetOriginalFormat();
			usrDayDateFormat.UpdateExampleText();
			usrFourWeekDateFormat.ResetOriginalFormat();
			usrFourWeekDateFormat.UpdateExampleText();

			return lReturn;
		}

		public override void Initialise(TalraBex.DataModel.UIState.ControlState xiState)
		{
			base.Initialise(xiState);

			// xiState must be an ActionListOverTimeControlState; with any other type the as-cast
			// yields null and the next line throws.
			mState = xiState as TalraBex.DataModel.UIState.ActionListOverTimeControlState;

			usrDayDateFormat.SetValues( mState.Timescale1WeekDateFormat, mState.Timescale1WeekDatePrefix );
			usrFourWeekDateFormat.SetValues( mState.Timescale4WeekDateFormat, mState.Timescale4WeekDatePrefix );
		}

		#endregion

		/// <summary>
		/// Recreates the table if it has been set to null, then inserts or overwrites the entry for
		/// the consumer.
		/// </summary>
		protected void SetCurrentPrefix(eDateFormatConsumer xiConsumer, DatePrefix xiFormat )
		{
			if( mCurrentPrefixes == null )
			{
				mCurrentPrefixes = new Hashtable();
			}
			if( mCurrentPrefixes.ContainsKey( xiConsumer ) )
			{
				mCurrentPrefixes[ xiConsumer ] = xiFormat;
			}
			else
			{
				mCurrentPrefixes.Add( xiConsumer, xiFormat );
			}
		}

		/// <summary>
		/// Uses the same insert-or-overwrite rule as SetCurrentPrefix, applied to formats.
		/// </summary>
		protected void SetCurrentFormat(eDateFormatConsumer xiConsumer, TalraBexDateFormat xiFormat )
		{
			if( mCurrentFormats == null )
			{
				mCurrentFormats = new Hashtable();
			}
			if( mCurrentFormats.ContainsKey( xiConsumer ) )
			{
				mCurrentFormats[ xiConsumer ] = xiFormat;
			}
			else
			{
				mCurrentFormats.Add( xiConsumer, xiFormat );
			}
		}

		private void cmbCurrentFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// Shared by both date format controls, so an edit in either one marks the page as changed.
		/// </summary>
		private void usrDateFormat_FormatChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

	}
}
