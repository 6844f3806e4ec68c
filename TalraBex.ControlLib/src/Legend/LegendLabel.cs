using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;

using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Commands;

using TalraBex.Utils;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;

using TalraBex.ControlLib.SpellChecker;
using TalraBex.Controller;

namespace TalraBex.ControlLib.Legend
{
	/// <summary>
	/// This class wraps a legend pictorial image with a context sensitive label to create
	/// a legend label corresponding to the one on the data sheet graphic.
	/// </summary>
	public class LegendLabel : TalraBexControlBase
	{
		private int mAGLegendNumber;
		private PictureBox pictureBox;
		private UltraTextEditor txtLegend;
		private Container components = null;
		private bool mIsTimelineLegendLabel;
		private bool mTextChanged = false;
		
		/// <summary>
		/// Implements a control used on the legend panel to display different legend items.
		/// </summary>
		public LegendLabel()
		{	
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "LegendLabel Constructor Entry" );
			InitializeComponent();
			// TextChanged only sets a flag; the save happens later, on leave or Return, so one
			// edit makes a single undoable command rather than one per keystroke.
			txtLegend.TextChanged += new EventHandler(txtLegend_TextChanged);
			txtLegend.KeyDown += new KeyEventHandler(txtLegend_OnKeyDown);
			txtLegend.Leave += new EventHandler(txtLegend_OnLeave);
			txtLegend.Enter += new EventHandler(txtLegend_Enter);
			pictureBox.Click += new EventHandler(pictureBox_Click);
			pictureBox.Paint += new PaintEventHandler(pictureBox_Paint);
			
			txtLegend.Font = new Font( ConfigLibrary.CustomSettings.Font.DefaultFontName, ConfigLibrary.CustomSettings.Font.LegendItemFontSize );
			txtLegend.Appearance.ForeColor = ConfigLibrary.CustomSettings.Colours.DefaultItemText;
			txtLegend.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "LegendLabel Constructor Exit" );
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: LegendLabel.OnResize()" );

			base.OnLayout(e);

			if (mIsTimelineLegendLabel)
			{
				// Worked example: a height of 20 gives a 18 by 18 square picture with its top at
				// 1, centring it vertically.
				pictureBox.Height = (int)(Height * .9f);
				pictureBox.Width = pictureBox.Height;
				pictureBox.Top = (int)(Height * (1 - .9f) / 2f);
				txtLegend.Left = pictureBox.Right+1;
				// This leaves a 5 pixel margin on the right of the text box.
				txtLegend.Width = Width - 5 - txtLegend.Left;
			}
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit : LegendLabel.OnResize()" );
		}

		private void SaveChanges()
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.SaveChanges()" );
            TimelineViewState lState = Interface.Instance.CurrentProject.ViewState(eViewType.Timeline) as TimelineViewState;
            TimelineControlState lControlState = (TimelineControlState)lState.GetControlState(eControlType.Timeline);
            
			// The legend data is cloned and changed rather than edited in place, so the command
			// can swap whole values and undo can bring the old ones back.
			LegendData lNewLegendData = (LegendData)lControlState.LegendData.Clone();

			lNewLegendData.SetLegendLabel( mAGLegendNumber, txtLegend.Text );

			ListDictionary lDictionary = new ListDictionary();
			
			// The dictionary key is the property's reflection info, so renaming LegendData on
			// TimelineControlState breaks this lookup at run time.
			lDictionary.Add( typeof(TimelineControlState).GetProperty( "LegendData" ), lNewLegendData );

			UpdateCommand lCommand = new UpdateCommand( lControlState, lDictionary );
			// Going through the command manager is what makes the label change undoable.
			CommandManager.Instance.ExecuteCommand( lCommand );
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: LegendLabel.SaveChanges()" );
		}


		/// <summary>
		///  This method needs to be called after setting the control up for the first timeline, so
		///  we only draw the spacing outlines for the first one.
		/// </summary>
		public void SetUpForTimeline()
		{
			mIsTimelineLegendLabel = true;
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.SetUpForTimeline()" );
			
			// Giving the border the same colour as the background hides the border.
			txtLegend.BackColor = Color.FromArgb(-1);
			txtLegend.Appearance.BorderColor = txtLegend.BackColor;
			// The control is shrunk to end at the bottom of the text box.
			this.Height = txtLegend.Bottom;

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit : LegendLabel.SetUpForTimeline()" );
		}

		private void txtLegend_TextChanged( object sender, EventArgs e)
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.txtLegend_TextChanged()" );
			
			mTextChanged = true;

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: LegendLabel.txtLegend_TextChanged()" );
		}

		private void txtLegend_OnLeave( object sender, EventArgs e )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.txtLegend_OnLeave()" );

			// Only real edits are saved; leaving without typing adds no command to the undo
			// history.
			if (mTextChanged)
			{					
				SaveChanges();
				// Selecting from the start and scrolling to the caret brings the beginning of a
				// long label back into view after editing.
				txtLegend.Select( 0, 1 );
				txtLegend.ScrollToCaret();
			}
			// The flag is cleared whether or not a save ran, so the next leave starts clean.
			mTextChanged = false;

			// The control is registered for spell checking on enter and removed on leave, so only
			// the focused legend is checked.
			SpellCheckManager.Instance.UnRegisterControl( txtLegend );

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: LegendLabel.txtLegend_OnLeave()" );
		}
        
		private void txtLegend_Enter(object sender, EventArgs e)
		{
			SpellCheckManager.Instance.RegisterControl( txtLegend );
		}
		
		private void txtLegend_OnKeyDown( object sender, KeyEventArgs e )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.txtLegend_OnKeyDown()" );
			
			if( e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
			{
				if (mTextChanged)
				{					
					SaveChanges();
				}

				if (OnEnterPressed != null)
				{
					// The Enter event is raised even when nothing changed.
					OnEnterPressed(this, new EventArgs());
				}
				mTextChanged = false;
			}
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: LegendLabel.txtLegend_OnKeyDown()" );
		}

		
		public event EventHandler OnEnterPressed;
		

		/// <summary>
		/// The number of the activity group this legend to
		/// </summary>
		public int AGLegendNumber
		{
			get
			{
				return mAGLegendNumber;
			}
			
			set
			{
				mAGLegendNumber = value;
			}
		}

		public override Font Font
		{
			set
			{
				base.Font = value;
				
				txtLegend.Font = value;
				Graphics lGraphics = ApplicationStateManager.Instance.AppGraphics;
				// The text box is sized to the font's line height on the application graphics and
				// centred before the spell check underline height is added, so the underline space
				// goes below the text and not above it.
				txtLegend.Height = (int)Math.Ceiling(txtLegend.Font.GetHeight(lGraphics));
				txtLegend.Top = (Height - txtLegend.Height) / 2;
				txtLegend.Height += SpellCheckManager.Instance.AYTUnderlineHeight;
			}

			get
			{
				return base.Font;
			}
		}

		public Color LegendColour
		{
			get
			{
				return pictureBox.BackColor;
			}
			
			set
			{
				pictureBox.BackColor = value;
			}
		}

		public string LegendText
		{
			get
			{
				return txtLegend.Text;
			}
			
			set
			{
				txtLegend.Text = value;
				// Setting the text from code fires TextChanged, so the flag is cleared to stop a
				// load from being saved as a user edit.
				mTextChanged = false;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.Dispose()" );

			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: LegendLabel.Dispose()" );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.txtLegend = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox.Location = new System.Drawing.Point(0, 2);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(15, 15);
			this.pictureBox.TabIndex = 3;
			this.pictureBox.TabStop = false;
			// 
			// txtLegend
			// 
			this.txtLegend.BackColor = System.Drawing.SystemColors.Control;
			this.txtLegend.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.txtLegend.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.txtLegend.Location = new System.Drawing.Point(24, 4);
			this.txtLegend.Multiline = false;
			this.txtLegend.Name = "txtLegend";
			this.txtLegend.Size = new System.Drawing.Size(70, 15);
			this.txtLegend.TabIndex = 4;
			this.txtLegend.Text = "textBox1";
			// 
			// LegendLabel
			// 
			this.Controls.Add(this.txtLegend);
			this.Controls.Add(this.pictureBox);
			this.Name = "LegendLabel";
			this.Size = new System.Drawing.Size(90, 20);
			this.ResumeLayout(false);

		}
		#endregion

		private void pictureBox_Click(object sender, EventArgs e)
		{
			// This is raised without a null check, so a click with no subscriber throws.
			OnLegendPictureClicked( this, e );
		}

		public event EventHandler OnLegendPictureClicked;


		private void pictureBox_Paint( object sender, PaintEventArgs e )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.pictureBox_Paint()" );

			// The legend's hatch or greyscale fill is painted over the picture box's plain back
			// colour, following the current printing colouration; in any other mode the back
			// colour shows.
			if( ItemDrawDetailsBase.PrintingColouration == ePrintingColouration.Hatching )
			{
				//this is done because the drawdetailbase does not have a paint event
				System.Drawing.Drawing2D.HatchStyle lStyle = ConfigLibrary.CustomSettings.Colours.AGLegendHatchStyle( mAGLegendNumber );

				// The brush is disposed after each paint so repeated painting does not leak
				// drawing handles.
				using( System.Drawing.Drawing2D.HatchBrush lHatchBrush = new System.Drawing.Drawing2D.HatchBrush( lStyle, System.Drawing.Color.Black, System.Drawing.Color.White ) )
				{
					e.Graphics.FillRectangle( lHatchBrush, 0, 0, pictureBox.Width, pictureBox.Height);
				}
			}
			else if( ItemDrawDetailsBase.PrintingColouration == ePrintingColouration.Greyscale )
			{
				using( SolidBrush lSolidBrush = new SolidBrush( ConfigLibrary.CustomSettings.Colours.AGLegendGreyscale( mAGLegendNumber ) ) )
				{
					e.Graphics.FillRectangle( lSolidBrush, 0, 0, pictureBox.Width, pictureBox.Height );
				}
			}

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: LegendLabel.pictureBox_Paint()" );
		}
	}
}
