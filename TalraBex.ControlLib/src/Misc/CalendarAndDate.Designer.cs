using System;
using System.Drawing;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
namespace TalraBex.ControlLib.Misc
{
	public class CalendarAndDate : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.EventHandler cp;
		public event System.EventHandler DateChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				cp += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				cp -= value;
			}
		}

		private bool mUpdatingDates;
		private string mDateFormat;
		
		public string DateFormat
		{
			get { return usrDateEditor.FormatString;}
			set
			{
				mDateFormat = value != "" ? value : mDateFormat;
				usrDateEditor.FormatString = value;
			}
		}
		
		public Color MonthTextColour
		{
			get { return usrCalendarDate.CalendarLook.MonthHeaderAppearance.ForeColor; }
			set
			{
				if(value != Color.Empty)
					usrCalendarDate.CalendarLook.MonthHeaderAppearance.ForeColor = value;
			}
		}
		public Color MonthHeaderColour
		{
			get { return usrCalendarDate.CalendarLook.MonthHeaderAppearance.BackColor; }
			set
			{
				if(value != Color.Empty)
					usrCalendarDate.CalendarLook.MonthHeaderAppearance.BackColor = value;
			}
		}
		public Color WeekLetterColour
		{
			get { return usrCalendarDate.CalendarLook.WeekHeaderAppearance.ForeColor; }
			set
			{
				if(value != Color.Empty)
					usrCalendarDate.CalendarLook.WeekHeaderAppearance.ForeColor = value;
			}
		}
		public Color TodayAppearance
		{
			get { return usrCalendarDate.CalendarLook.TodayAppearance.BorderColor; }
			set
			{
				if(value != Color.Empty)
					usrCalendarDate.CalendarLook.TodayAppearance.BorderColor = value;
			}
		}
		public Color SelectedColour
		{
			get { return usrCalendarDate.CalendarLook.SelectedDayAppearance.BackColor; }
			set
			{
				if(value != Color.Empty)
					usrCalendarDate.CalendarLook.SelectedDayAppearance.BackColor =value;
			}
		}
		public bool ShowBorder
		{
			get { return usrCalendarDate.BorderStyle == Infragistics.Win.UIElementBorderStyle.Solid; }
			set
			{
				usrCalendarDate.BorderStyle = value ? Infragistics.Win.UIElementBorderStyle.Solid : Infragistics.Win.UIElementBorderStyle.None;
			}
		}
		public DateTime CurrentDate
		{
			get { return usrCalendarDate.CalendarInfo.ActiveDay.Date; }
			set
			{	
				mUpdatingDates = true;
				if(value < MinimumDate)
				{
					SelectDate(MinimumDate);
					usrDateEditor.DateTime = MinimumDate;

				}
				else if(value > MaximumDate)
				{
					SelectDate(MaximumDate);
					usrDateEditor.DateTime = MaximumDate;
				}	
				else
				{
					SelectDate(value);
					usrDateEditor.DateTime = value;
				}
				mUpdatingDates = false;
			}
		}
		public DateTime MinimumDate
		{
			get {return usrCalendarDate.CalendarInfo.MinDate;}
			set
			{
				mUpdatingDates = true;
				DateTime dt = value;
				if(dt <  TalraBex.Common.DateFormat.GlobalMinDate)
					dt = TalraBex.Common.DateFormat.GlobalMinDate;
				if(dt > usrCalendarDate.CalendarInfo.MaxDate)
					usrCalendarDate.CalendarInfo.MaxDate = dt;

				if(dt > CurrentDate)
				{
					SelectDate(dt);
					usrDateEditor.DateTime = dt;
				}
				usrCalendarDate.CalendarInfo.MinDate = dt;
				mUpdatingDates = false;
			}
		}
		public DateTime MaximumDate
		{
			get {return usrCalendarDate.CalendarInfo.MaxDate;}
			set
			{

				mUpdatingDates = true;
				DateTime dt = value;
				if(dt >  TalraBex.Common.DateFormat.GlobalMaxDate)
					dt = TalraBex.Common.DateFormat.GlobalMaxDate;
				if(dt < usrCalendarDate.CalendarInfo.MinDate)
					usrCalendarDate.CalendarInfo.MinDate = dt;

				if(dt < CurrentDate)
				{
					SelectDate(dt);
					usrDateEditor.DateTime = dt;
				}
				usrCalendarDate.CalendarInfo.MaxDate = dt;
				mUpdatingDates = false;
			}
		}
		public bool EditableDateEditor
		{
			get { return usrDateEditor.Enabled; }
			set
			{
				usrDateEditor.Enabled = value;
			}
		}
		private bool mShowDateLabel = true;
		public bool ShowDateLabel
		{
			get { return mShowDateLabel ; }
			set
			{
				if(value && !mShowDateLabel)
				{
					lblDate.Visible = value;
					Height += lblDate.Height;
				}
				else if( !value && mShowDateLabel)
				{
					lblDate.Visible = value;
					Height -= lblDate.Height;
				}
				mShowDateLabel = value;
			}
		}
		public string DateLabelText
		{
			get { return lblDate.Text; }
			set {  lblDate.Text = value;}
		}
		public CalendarAndDate()
			:base()
		{
			InitializeComponent();
			usrCalendarDate.CalendarInfo.SelectTypeDay = Infragistics.Win.UltraWinSchedule.SelectType.SingleAutoDrag;
			usrCalendarDate.AllowMonthSelection = false;
			usrCalendarDate.AllowWeekSelection = false;
			usrDateEditor.Leave += new System.EventHandler(this.usrDateEditor_Leave);
			usrDateEditor.ValueChanged += new System.EventHandler(this.usrDateEditor_ValueChanged);
			usrCalendarDate.CalendarInfo.AfterActiveDayChanged += new Infragistics.Win.UltraWinSchedule.AfterActiveDayChangedEventHandler(this.CalendarInfo_AfterActiveDayChanged);

			MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			SelectedColour = CustomSettings.Colours.CalendarSelectedColour;
		}
		protected void SelectDate(DateTime xiDateTime)
		{
            Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Entering CalendarAndDate.SelectDate()");
			usrCalendarDate.CalendarInfo.ActiveDay = usrCalendarDate.CalendarInfo.GetDay(xiDateTime,true);
			usrCalendarDate.CalendarInfo.SelectedDateRanges.Clear();
			usrCalendarDate.CalendarInfo.ActiveDay.Selected = true;
            Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Exiting CalendarAndDate.SelectDate()");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.usrCalendarDate = new TalraBex.ControlLib.Misc.InputKeyCalendar();
            this.lblDate = new System.Windows.Forms.Label();
            this.usrDateEditor = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraCalendarLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.usrCalendarDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrDateEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // usrCalendarDate
            // 
            this.usrCalendarDate.AllowMonthPopup = false;
            this.usrCalendarDate.CalendarLook = this.ultraCalendarLook;
            this.usrCalendarDate.Location = new System.Drawing.Point(0, 38);
            this.usrCalendarDate.Name = "usrCalendarDate";
            this.usrCalendarDate.Size = new System.Drawing.Size(142, 124);
            this.usrCalendarDate.TabIndex = 11;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(0, 0);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(126, 16);
            this.lblDate.TabIndex = 12;
            this.lblDate.Text = "Date";
            // 
            // usrDateEditor
            // 
            this.usrDateEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.usrDateEditor.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.usrDateEditor.DropDownCalendarAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.usrDateEditor.InvalidTextBehavior = Infragistics.Win.UltraWinEditors.InvalidTextBehavior.Revert;
            this.usrDateEditor.Location = new System.Drawing.Point(0, 16);
            this.usrDateEditor.Name = "usrDateEditor";
            this.usrDateEditor.Size = new System.Drawing.Size(72, 17);
            this.usrDateEditor.TabIndex = 30;
            this.usrDateEditor.TabStop = false;
            // 
            // ultraCalendarLook
            // 
            this.ultraCalendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2003;
            // 
            // CalendarAndDate
            // 
            this.Controls.Add(this.usrDateEditor);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.usrCalendarDate);
            this.Name = "CalendarAndDate";
            this.Size = new System.Drawing.Size(142, 164);
            ((System.ComponentModel.ISupportInitialize)(this.usrCalendarDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrDateEditor)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblDate;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor usrDateEditor;
		private InputKeyCalendar usrCalendarDate;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook;

		private void usrDateEditor_Leave(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Entering CalendarAndDate.usrDateEditor_Leave()"); 
			if(!mUpdatingDates)
			{
				mUpdatingDates = true;
				if(usrDateEditor.DateTime < MinimumDate)
				{
					SelectDate(MinimumDate);
					usrDateEditor.DateTime = MinimumDate;

				}
				else if(usrDateEditor.DateTime > MaximumDate)
				{
					SelectDate(MaximumDate);
					usrDateEditor.DateTime = MaximumDate;
				}
				else
				SelectDate(usrDateEditor.DateTime);
				mUpdatingDates = false;
			}
			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Exiting CalendarAndDate.usrDateEditor_Leave()"); 
		}

		private void usrDateEditor_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Entering CalendarAndDate.usrDateEditor_ValueChanged()"); 
			if(!mUpdatingDates)
			{
				mUpdatingDates = true;
				if(usrDateEditor.DateTime >= MinimumDate && usrDateEditor.DateTime <= MaximumDate)
				{
					SelectDate(usrDateEditor.DateTime);
				}
				else if(usrDateEditor.DateTime < MinimumDate)
				{
					SelectDate(MinimumDate);
				}
				else
				{
					SelectDate(MaximumDate);
				}

				mUpdatingDates = false;
			}
			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Exiting CalendarAndDate.usrDateEditor_ValueChanged()"); 
		}

		private void CalendarInfo_AfterActiveDayChanged(object sender, Infragistics.Win.UltraWinSchedule.AfterActiveDayChangedEventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Entering CalendarAndDate.CalendarInfo_AfterActiveDayChanged()"); 
			if(!mUpdatingDates)
			{
				mUpdatingDates = true;
				usrDateEditor.DateTime = usrCalendarDate.CalendarInfo.ActiveDay.Date;
				usrCalendarDate.CalendarInfo.SelectedDateRanges.Clear();
				usrCalendarDate.CalendarInfo.SelectedDateRanges.Add(usrCalendarDate.CalendarInfo.ActiveDay);
				mUpdatingDates = false;
			}
			if(cp != null)
				cp(this, new System.EventArgs());

			Trace.Write(eTraceLevel.TRACE_DEBUG_2, "Exiting CalendarAndDate.CalendarInfo_AfterActiveDayChanged()"); 

		}


	}
}
