using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalraBex.ControlLib.Misc
{
    /// <summary>
    /// Summary description for ImageAndTextLabel.
    /// </summary>
    public class ImageAndTextLabel : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.Label lblLabel;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructors

        /// <summary>
        /// Creates the control with no image and the label filling the control.
        /// </summary>
        public ImageAndTextLabel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            lblLabel.AutoSize = true;

            // With zero image width the label fills the whole control until Image is set.
            picImage.Width = 0;
            picImage.Top = 0;
            picImage.Left = 0;
            lblLabel.Top = 0;
            lblLabel.Left = 0;
            lblLabel.Width = this.Width;

            // Both children take the control's height. OnResize keeps them in step afterwards.
            picImage.Height = this.Height; 
            lblLabel.Height = this.Height;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initialize the control
        /// </summary>
        private void InitializeComponent()
        {
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // picImage
            // 
            this.picImage.Location = new System.Drawing.Point(0, 0);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(32, 16);
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            // 
            // lblLabel
            // 
            this.lblLabel.Location = new System.Drawing.Point(32, 0);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(104, 16);
            this.lblLabel.TabIndex = 1;
            // 
            // ImageAndTextLabel
            // 
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.picImage);
            this.Name = "ImageAndTextLabel";
            this.Size = new System.Drawing.Size(136, 16);
            this.ResumeLayout(false);

        }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Gets or sets the text shown by the label
        /// </summary>
        public override string Text
        {
            get
            {
                return lblLabel.Text;
            }
            set
            {
                lblLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the image for this control
        /// </summary>
        public Image Image
        {
            get
            {
                return picImage.Image;
            }
            set
            {
                picImage.Image = value;

                if (value != null)
                {
                    picImage.Width = value.Width;
                    // The label starts where the image ends and takes the remaining width, clamped
                    // at 0. For example, a 136-wide control with a 32-wide image puts the label at
                    // 32 with width 104. A 200-wide image gives the label width 0.
                    lblLabel.Left = picImage.Width;
                    lblLabel.Width = (this.Width - picImage.Width > 0) ? this.Width - picImage.Width : 0;
                }
                else // Just set the image width to 0 
                {
                    picImage.Width = 0;
                    lblLabel.Left = 0;
                    lblLabel.Width = this.Width;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image position
        /// </summary>
        public Point ImagePosition
        {
            get
            {
                return picImage.Location;
            }
            set
            {
                // Moving the image does not move the label, whose Left stays at the image width.
                picImage.Location = value;
            }
        }

        /// <summary>
        /// Gets or set the font for this control.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // The label's font is set explicitly as well, so the label follows this control's
                // font.
                lblLabel.Font = value;
            }
        }

        /// <summary>
        /// Overrides the OnResize method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            lblLabel.Height = Height;
            picImage.Height = Height;
            // The same clamp as in the Image setter keeps the label width from going negative when
            // the control is narrower than the image.
            lblLabel.Width = (this.Width - picImage.Width > 0) ? this.Width - picImage.Width : 0;
            base.OnResize(e);
        }

        #endregion
    }
}
