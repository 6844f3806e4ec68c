/*
 * Shows a colour as a swatch panel plus a name label, and lets the user replace it through a
 * ColorDialog opened by the arrow button. The SelectedColour setter is the single place that
 * updates the swatch, the label and the stored value and raises OnColourValueChanged. The button
 * handler routes its changes through that setter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalraBex.ControlLib.Misc
{
    /// <summary>
    /// Summary description for ColourPicker.
    /// </summary>
    public class ColourPicker : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.Panel pnlColour;
        private System.Windows.Forms.Button btnChangeColour;
        private System.Windows.Forms.ColorDialog dlgColour;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the default Color, which is Color.Empty, until SelectedColour is first set.
        /// </summary>
        private Color mSelectedColour;
        public event EventHandler OnColourValueChanged;

        public ColourPicker()
        {
            TalraBex.Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.INFO, "Entry: ColourPicker.ColourPicker()");
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            btnChangeColour.Click += new EventHandler(btnChangeColour_Click);
            TalraBex.Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.INFO, "Exit : ColourPicker.ColourPicker()");
        }

        #region selected colour

        public Color SelectedColour
        {
            get {return mSelectedColour;}
            // Raises OnColourValueChanged on every assignment, including one with the current
            // value; only the button handler filters out unchanged values.
            set 
            {
                pnlColour.BackColor = value;
                // Named colours show their name; any other colour shows the localised text stored
                // under CustomColourTag.
                lblColour.Text = value.IsNamedColor?value.Name:TalraBex.Language.StringCache.Instance["CustomColourTag"];
                mSelectedColour = value;
                if (OnColourValueChanged != null)
                {
                    OnColourValueChanged(this, new EventArgs());
                }
            }
        }

        #endregion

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
            base.Dispose( disposing );
        }

    

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblColour = new System.Windows.Forms.Label();
            this.pnlColour = new System.Windows.Forms.Panel();
            this.btnChangeColour = new System.Windows.Forms.Button();
            this.dlgColour = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // lblColour
            // 
            this.lblColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblColour.Location = new System.Drawing.Point(40, 6);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(84, 20);
            this.lblColour.TabIndex = 13;
            this.lblColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlColour
            // 
            this.pnlColour.Location = new System.Drawing.Point(8, 6);
            this.pnlColour.Name = "pnlColour";
            this.pnlColour.Size = new System.Drawing.Size(22, 20);
            this.pnlColour.TabIndex = 12;
            // 
            // btnChangeColour
            // 
            this.btnChangeColour.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChangeColour.Location = new System.Drawing.Point(136, 6);
            this.btnChangeColour.Name = "btnChangeColour";
            this.btnChangeColour.Size = new System.Drawing.Size(22, 20);
            this.btnChangeColour.TabIndex = 11;
            this.btnChangeColour.Text = "->";
            // 
            // ColourPicker
            // 
            this.Controls.Add(this.lblColour);
            this.Controls.Add(this.pnlColour);
            this.Controls.Add(this.btnChangeColour);
            this.Name = "ColourPicker";
            this.Size = new System.Drawing.Size(168, 32);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event handlers

        private void btnChangeColour_Click(object sender, EventArgs e)
        {
            TalraBex.Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.INFO, "Entry: ColourPicker.btnChangeColour_Click()");
            dlgColour.Color = mSelectedColour;
            // The dialog opens on the current colour. Any result other than OK keeps the current
            // colour, and the setter runs only when the choice differs, so no event fires in that
            // case.
            DialogResult result = dlgColour.ShowDialog();

            Color newSelection = (result == DialogResult.OK) ? dlgColour.Color : mSelectedColour;

            if (newSelection != mSelectedColour)
            {
                SelectedColour = newSelection;
            }
            TalraBex.Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.INFO, "Exit : ColourPicker.btnChangeColour_Click()");
        }
        #endregion
    }
}
