#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;

using static TalraBex.Constants;
using TalraBex.Utils.Trace;

#endregion

namespace TalraBex.ControlLib.Misc
{
	partial class LegendEditor
	{

		#region Events

		public event EventHandler OnLegendTextChanged;
		public event EventHandler OnShownStatusChanged; 

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the legend text.
		/// </summary>
		public string LegendText
		{
			get
			{
				Trace.Write(eTraceLevel.DEBUG, "Get the property LegendText");
				return tbxLegendText.Text;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "Get the property LegendText");
				tbxLegendText.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the legend's colour
		/// </summary>
		public Color LegendColour
		{
			get
			{
				Trace.Write(eTraceLevel.DEBUG, "Get the property LegendColour");
				return pnlLabelColour.BackColor;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "Get the property LegendColour");
				pnlLabelColour.BackColor = value;
			}
		}

		/// <summary>
		/// Gets or sets whether or not the legend is to appear on the chart.
		/// </summary>
		public bool ShowLegend
		{
			get
			{
				Trace.Write(eTraceLevel.DEBUG, "Get the property ShowLegend");
				return chkShown.Checked;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "Set the property ShowLegend");
				chkShown.Checked = value;
			}
		}

		#endregion


		#region Attributes

		private Panel pnlLabelColour;
		private CheckBox chkShown;
		private TextBox tbxLegendText;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
            this.pnlLabelColour = new System.Windows.Forms.Panel();
            this.tbxLegendText = new System.Windows.Forms.TextBox();
            this.chkShown = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pnlLabelColour
            // 
            this.pnlLabelColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLabelColour.Location = new System.Drawing.Point(6, 6);
            this.pnlLabelColour.Name = "pnlLabelColour";
            this.pnlLabelColour.Size = new System.Drawing.Size(15, 15);
            this.pnlLabelColour.TabIndex = 0;
            // 
            // tbxLegendText
            // 
            this.tbxLegendText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxLegendText.Location = new System.Drawing.Point(48, 5);
            this.tbxLegendText.Name = "tbxLegendText";
            this.tbxLegendText.Size = new System.Drawing.Size(160, 20);
            this.tbxLegendText.TabIndex = 1;
            this.tbxLegendText.Text = "";
            // 
            // chkShown
            // 
            this.chkShown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkShown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkShown.Location = new System.Drawing.Point(238, 5);
            this.chkShown.Name = "chkShown";
            this.chkShown.Size = new System.Drawing.Size(20, 20);
            this.chkShown.TabIndex = 2;
            // 
            // LegendEditor
            // 
            this.Controls.Add(this.chkShown);
            this.Controls.Add(this.tbxLegendText);
            this.Controls.Add(this.pnlLabelColour);
            this.Name = "LegendEditor";
            this.Size = new System.Drawing.Size(280, 30);
            this.ResumeLayout(false);
        }
		#endregion

    }
	#endregion

}
