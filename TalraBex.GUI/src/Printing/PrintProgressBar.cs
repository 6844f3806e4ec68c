/*
 * Small fixed-size tool window showing a description line, a progress line and a progress bar,
 * updated by callers through its three properties. It has no control box, so it is hidden and
 * closed only from code.
 */
namespace TalraBex.GUI.Printing
{
    using System.Drawing;
    using System.Resources;
    using System.ComponentModel;
    using System.Windows.Forms;

    // This class presents a progress bar to the user for notification of print progress
    public class PrintProgressBar : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgressType;
        private System.Windows.Forms.Label lblProgress;
        private System.ComponentModel.Container components=null;

        public PrintProgressBar()
        {
            InitializeComponent();
			// The localized caption replaces the designer's placeholder text, so it must come
			// after InitializeComponent.
			this.Text = TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueInProgressTag"];
        }

        public string DescriptiveText
        {
            get
            {
                return lblProgressType.Text;
            }
            set
            {
                lblProgressType.Text = value;
            }
        }

        public string ProgressText
        {
            get
            {
                return lblProgress.Text;
            }
            set
            {
                lblProgress.Text = value;
            }
        }

        public int ProgressPercentage
        {
            get
            {
                return progressBar.Value;
            }
            set
            {
                // The bar keeps its default range of 0 to 100, and a value outside that range
                // makes the ProgressBar throw ArgumentOutOfRangeException.
                progressBar.Value = value;
            }
        }

        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            // Only the designer's components container is disposed here; the base Form disposes
            // the child controls.
            if ( disposing && components != null  )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager
                                                                        (typeof (TalraBex.GUI.Printing.PrintProgressBar));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgressType = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(24, 64);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(232, 23);
            this.progressBar.TabIndex = 0;
            // 
            // lblProgressType
            // 
            this.lblProgressType.Location = new System.Drawing.Point(24, 16);
            this.lblProgressType.Name = "lblProgressType";
            this.lblProgressType.Size = new System.Drawing.Size(232, 23);
            this.lblProgressType.TabIndex = 1;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(24, 40);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(232, 23);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "label2";
            // 
            // PrintProgressBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(282, 128);
            this.ControlBox = false;
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblProgressType);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PrintProgressBar";
            this.Text = "PrintProgressBar";
            this.ResumeLayout(false);
        }
        #endregion

        
    }
}
