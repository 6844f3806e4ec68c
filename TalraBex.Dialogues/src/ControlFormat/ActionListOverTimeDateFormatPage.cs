/*
 * Property page that edits the event date format of an action-list-over-time control. Initialise
 * must run first: it stores the control state and loads its current format into the
 * DateFormatControl. SaveChanges compares the selected format with the stored one. It returns a
 * CommandGroup that holds an UpdateCommand only when the format has changed. Format edits in the
 * control are passed on to the page through OnChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Resources;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Language;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for ActionListOverTimeDateFormatPage.
	/// </summary>
	public class ActionListOverTimeDateFormatPage : ControlFormatDialoguePageBase
	{
      private TalraBex.Dialogues.ControlFormat.DateFormatControl usrDateFormat;
		System.ComponentModel.IContainer components;
      private ActionListOverTimeControlState mState;
      /// <summary>
      /// Both tables are keyed by eDateFormatConsumer and are written only by SetCurrentFormat and
      /// SetCurrentPrefix.
      /// </summary>
      private Hashtable mCurrentFormats = new Hashtable();
      private Hashtable mCurrentPrefixes = new Hashtable();

		public ActionListOverTimeDateFormatPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
         ResourceManager resources = new ResourceManager(typeof(ActionListOverTimeDateFormatPage));
         this.usrDateFormat = new TalraBex.Dialogues.ControlFormat.DateFormatControl();
         this.SuspendLayout();
         // 
         // usrDateFormat
         // 
         this.usrDateFormat.Consumer = TalraBex.Common.eDateFormatConsumer.ACTION_LIST;
         this.usrDateFormat.Location = new System.Drawing.Point(0, 0);
         this.usrDateFormat.Name = "usrDateFormat";
         this.usrDateFormat.SelectedFormat = null;
         this.usrDateFormat.Size = new System.Drawing.Size(424, 256);
         this.usrDateFormat.TabIndex = 12;
         this.usrDateFormat.FormatChanged += new System.EventHandler(this.usrDateFormat_FormatChanged);
         // 
         // ActionListOverTimeDateFormatPage
         // 
         this.Controls.Add(this.usrDateFormat);
         this.Name = "ActionListOverTimeDateFormatPage";
         this.Size = new System.Drawing.Size(560, 400);
         this.ResumeLayout(false);
      }

      public override CommandBase SaveChanges()
      {
         CommandBase retVal = null;
         base.SaveChanges();

         ListDictionary state = new ListDictionary();

         TalraBexDateFormat eventFormat = this.usrDateFormat.SelectedFormat;

         // A null selection, or one equal to the stored format, produces no property update.
         if (eventFormat != null && eventFormat != mState.EventDateFormat)
         {
            state.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.EVENT_DATE_FORMAT_PROPERTY), eventFormat);
         }

         ArrayList cmds = new ArrayList();
			
         // With no changes the group is empty, so callers always get a CommandGroup and never
         // null.
         if (state.Count > 0)
         {
            UpdateCommand c = new UpdateCommand(this.mState, state);
            cmds.Add(c);
         }

         this.usrDateFormat.ResetOriginalFormat();

         this.usrDateFormat.UpdateExampleText();

         retVal = new CommandGroup(cmds);

         return retVal;
      }

      public override void Initialise(ControlState xiState)
      {
         base.Initialise (xiState);
         
         this.mState = xiState as ActionListOverTimeControlState;
         // Replaces the ACTION_LIST consumer set in InitializeComponent with the over-time
         // consumer.
         this.usrDateFormat.Consumer = eDateFormatConsumer.ACTION_LIST_OVER_TIME;
         this.usrDateFormat.SetValues(this.mState.EventDateFormat, null);
      }

      protected void SetCurrentPrefix(eDateFormatConsumer xiConsumer, DatePrefix xiFormat)
      {
         if (mCurrentPrefixes == null)
         {
            mCurrentPrefixes = new Hashtable();
         }

         // Inserts or replaces: an existing consumer's entry is overwritten, otherwise a new one
         // is added, and a null table is recreated first.
         if (mCurrentPrefixes.ContainsKey(xiConsumer))
         {
            mCurrentPrefixes[xiConsumer] = xiFormat;
         }
         else
         {
            mCurrentPrefixes.Add(xiConsumer, xiFormat);
         }
      }		

      protected void SetCurrentFormat(eDateFormatConsumer xiConsumer, TalraBexDateFormat xiFormat)
      {
         if (mCurrentFormats == null)
         {
            mCurrentFormats = new Hashtable();
         }

         if (mCurrentFormats.ContainsKey(xiConsumer))
         {
            mCurrentFormats[xiConsumer] = xiFormat;
         }
         else
         {
            mCurrentFormats.Add(xiConsumer, xiFormat);
         }
      }

      private void cmbCurrentFormat_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         this.OnChanged();
      }

      /// <summary>
      /// Any change in the date format control marks the page as changed.
      /// </summary>
      private void usrDateFormat_FormatChanged(object sender, EventArgs e)
      {
         this.OnChanged();
      }		
	}
}
